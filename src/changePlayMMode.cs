using UnityEngine;

/// <summary>
/// Only public settings for cutscene playback and view; its Start and Update bodies are empty.
/// </summary>
public class changePlayMMode : MonoBehaviour {

	public bool m_playMode_auto =false;

	public bool m_playMode_wind =false;

	/// <summary>
	/// View width and height are fractions, 0.35 and 0.45 by default.
	/// </summary>
	public float m_viewW = 0.35f;
	public float m_viewH = 0.45f;


	public float m_viewMoveSpeed = 4;

	public int m_fixDelayTime = 10;

	/// <summary>
	/// Negative offset subtracts 0.4 from the fixed delay.
	/// </summary>
	public float m_fixDelayOffsetTime = -0.4f;

	public float m_countDownTime = 50;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
