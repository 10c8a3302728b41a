/*
 * Fetches its CharacterController in Awake; its Start and Update are empty, so it moves nothing.
 */
using UnityEngine;

public class box : MonoBehaviour {

	CharacterController controller;
	Vector2 velocity = Vector2.zero;
	float gravity = 5f;

	void Awake()
	{
		controller = GetComponent("CharacterController") as CharacterController;
	}

	void Start () 
    {
	    
	}
		
	void Update () {

	}
}
