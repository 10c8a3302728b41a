using UnityEngine;
using System.Collections;


public class loadGame : MonoBehaviour {


	private AsyncOperation async;

	// Use this for initialization
	void Start () {
		StartCoroutine (loadScene());
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	
	
	/// <summary>
	/// Starts the async load of "game"; the coroutine ends once the load finishes.
	/// </summary>
	IEnumerator loadScene()
	{
		async = Application.LoadLevelAsync("game");
		yield return async;
	}
}
