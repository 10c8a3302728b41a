/*
 * Waits delaytime seconds after the scene starts, then asks Utils to load the "main" scene
 * asynchronously.
 */
using UnityEngine;
using System.Collections;

public class loadDataEnd : MonoBehaviour {
	public float delaytime;
	// Use this for initialization
	void Start () {
		StartCoroutine (toMenu (delaytime));
	}

	void Update ()
	{
	}
	
	IEnumerator toMenu(float time)
	{
		yield return new WaitForSeconds (time);
		Utils.m_instance.LoadLevelAsync ("main");
	}
}
