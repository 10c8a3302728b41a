using UnityEngine;

/// <summary>
/// Its Start, Update and LateUpdate bodies are empty, so this script has no effect at runtime.
/// </summary>
public class cam2Mannger : MonoBehaviour  {
	
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void LateUpdate () 
	{
	
	}
	
	
}
