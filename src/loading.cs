/*
 * Shows loading progress for the "loadData" scene as a percentage on a text mesh. Start resets the
 * label and begins the async load, and Update reads the stored operation every frame to refresh
 * the label.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class loading : MonoBehaviour {


	private AsyncOperation async;

	public tk2dTextMesh loadtext;
	// Use this for initialization
	void Start () {
		loadtext.text = "0%";
		StartCoroutine (loadScene());
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Progress is scaled by 1.2 and capped at 100 for display, so 0.5 shows 60% and 0.9 gives
		// 108, shown as 100%.
		progressdata =  (int)(async.progress * 100*1.2f);
		loadtext.text = (progressdata>=100?100:progressdata) + "%";
	}
	
	private int progressdata;
	IEnumerator loadScene()
	{
		async = Application.LoadLevelAsync("loadData");
		yield return async;
	}
	
	IEnumerator StartLoading() {
		int displayProgress = 0;
		int toProgress = 0;
		AsyncOperation op = Application.LoadLevelAsync("loadData");
		op.allowSceneActivation = false;
		
		while (op.progress < 0.8f) {
			toProgress = (int)op.progress * 100;
			while (displayProgress < toProgress) {
				++displayProgress;
				SetLoadingPercentage(displayProgress);
				yield return new WaitForEndOfFrame();
			}
		}
		
		toProgress = 100;
		while (displayProgress < toProgress) {
			++displayProgress;
			SetLoadingPercentage(displayProgress);
			yield return new WaitForEndOfFrame();
		}
		
		op.allowSceneActivation = true;
	}
	
	void SetLoadingPercentage(int data)
	{
		loadtext.text = data +"%";
	}
}
