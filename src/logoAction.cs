/*
 * Plays a Spine animation on the logo, and an animation event whose string form is "end" calls
 * main.VshowContinue to load the next scene.
 */
using UnityEngine;

public class logoAction : MonoBehaviour {

	public SkeletonAnimation skeletonAnimation;
	
	[SpineAnimation("",dataField="skeletonAnimation")]
	public string acton1 = "1";
	
	[SpineAnimation("",dataField="skeletonAnimation")]
	public string acton2 = "2";
	
	private bool changeAction;
	// Use this for initialization
	void Start () {
		skeletonAnimation.state.End += endEvent;
		skeletonAnimation.state.Event += HandleEvent;
		skeletonAnimation.timeScale = 1.5f;
	}
	void HandleEvent (Spine.AnimationState state, int trackIndex, Spine.Event e) {
		Debug.Log(e.ToString());
		if(e.ToString() == "end")
		{
			main.m_instance.VshowContinue();
		}
	}
	void endEvent (Spine.AnimationState state, int trackIndex) {
		// Once the end of acton1 is seen, looping is switched on and Update keeps assigning acton1
		// every frame.
		if(state.ToString() == acton1)
		{
			skeletonAnimation.loop = true;
			changeAction = true;
		}
	}


	// Update is called once per frame
	void Update () 
	{
		if (changeAction) {
			skeletonAnimation.AnimationName = acton1;
		}
	}
}
