/*
 * Moves or rotates a platform when showAction is called, which switchLogic does on a trigger.
 * Start moves the object and its children into one of two switch-tag layers, chosen by whether it
 * starts on data.LayerId_map1. Moves run in Update through the CharacterController at a signed
 * per-second speed until the action time runs out. A rotation turns the object 90 degrees with
 * DOTween and keeps its collider off until the tween ends. rotateActionEnd ends both kinds of
 * action.
 */
using UnityEngine;
using DG.Tweening;

public class moveTargetLogic : MonoBehaviour {

	[HideInInspector]
	public bool m_showAction = false;

	private SWITCH_TYPE m_type;
	private float m_actionTime = 0;
    CharacterController controller;
    Vector2 velocity = Vector2.zero;

	[HideInInspector]
	public float m_moveSpeedX;
	[HideInInspector]
	public float m_moveSpeedY;
	private Vector3 m_cruPos;

	void Awake()
	{
		controller = GetComponent<CharacterController>();
	}

	// Use this for initialization
	void Start () {

		// GetComponentsInChildren includes this object itself, so the root is relabelled too; any
		// other starting layer gets layerId_switchTag2.
		if(gameObject.layer == data.LayerId_map1)
		{
			Transform[] trans = transform.GetComponentsInChildren<Transform>();
			for(int i = 0; i < trans.Length; ++i)
			{
				trans[i].gameObject.layer = data.layerId_switchTag1;
			}
		}
		else
		{
			Transform[] trans = transform.GetComponentsInChildren<Transform>();
			for(int i = 0; i < trans.Length; ++i)
			{
				trans[i].gameObject.layer = data.layerId_switchTag2;
			}
		}


	}
	
	// Update is called once per frame
	void Update () 
    {
        // While paused, during a cinema, or without a controller, the timer is frozen along with
        // the movement.
        if(game.m_instance.m_pause || Utils.m_instance.m_cinemaState || (controller == null))
        {
            return;
        }

		if(m_showAction)
		{	
			m_actionTime -= Time.deltaTime;
			switch(m_type)
			{
				case SWITCH_TYPE.MOVE_LEFT:
				case SWITCH_TYPE.MOVE_RIGHT:
					velocity.x = m_moveSpeedX;
					controller.Move(new Vector3(velocity.x, 0.0f, 0.0f) * Time.deltaTime);
					break;
				case SWITCH_TYPE.MOVE_UP:
				case SWITCH_TYPE.MOVE_DOWN:
					velocity.y = m_moveSpeedY;
					controller.Move(new Vector3(0.0f, velocity.y, 0.0f) * Time.deltaTime);
					break;
				case SWITCH_TYPE.ROTATE:
					break;
			}

			// Moves end here when the time runs out; a rotation ends only through the tween's
			// OnComplete.
			if(m_actionTime <= 0 && m_type != SWITCH_TYPE.ROTATE)
			{
				rotateActionEnd();
			}
		}
	}


	public void showAction(SWITCH_TYPE type, float actionTime,float speed)
	{
		m_type = type;
		m_actionTime = actionTime;
		m_showAction = true;

		switch(m_type)
		{
			case SWITCH_TYPE.MOVE_LEFT:
				// Direction is folded into the sign: e.g. MOVE_LEFT with speed 2 gives -2 units
				// per second on x, so 0.5 s moves about 1 unit left.
				m_moveSpeedX = -speed;
				break;
			case SWITCH_TYPE.MOVE_RIGHT:
				m_moveSpeedX = speed;
				break;
			case SWITCH_TYPE.MOVE_UP:
				m_moveSpeedY = speed;
				break;
			case SWITCH_TYPE.MOVE_DOWN:
				m_moveSpeedY = -speed;
				break;
			case SWITCH_TYPE.ROTATE:
				break;
		}

		if(m_type == SWITCH_TYPE.ROTATE)
		{
			GetComponent<BoxCollider>().enabled = false;
			// Rotates to the current z angle minus 90 over the action time; the box collider stays
			// disabled until the tween completes.
			transform.DORotate(new Vector3(0,0,transform.eulerAngles.z - 90.0f), m_actionTime,RotateMode.Fast).OnComplete(rotateActionEnd);
			audionlogic.m_instance.PlaySound(7);
		}
		else
		{
			audionlogic.m_instance.PlaySound(6);
		}

	}

	private void rotateActionEnd()
	{
		m_moveSpeedY = 0;
		m_moveSpeedX = 0;
		m_showAction = false;
		GetComponent<BoxCollider>().enabled = true;
	}
}
