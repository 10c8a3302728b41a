/*
 * Toggles a switch when a player- or enemy-tagged collider enters its trigger, and sends its
 * target a move in alternating directions so the target goes out and comes back. A toggle is
 * ignored while the target's previous action is still running.
 */
using UnityEngine;

public class switchLogic : MonoBehaviour {

	public static switchLogic m_instance = null;
	public SWITCH_TYPE m_type;
	//移动目标
	public GameObject m_moveTarget;

	public int m_switchId;
	private bool isOpne = false;


	public float m_actionEnableTime = 0.01f;
	public float m_moveSpeed = 0.04f;
	

	// Use this for initialization
	void Start () 
	{
		// Each switch overwrites m_instance in Start, so it refers to whichever switch started
		// last.
		m_instance = this;
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    public void OnTriggerEnter(Collider other)
    {
		if(other.tag == "player" || other.tag == "enemy")
		{			if(m_moveTarget && m_moveTarget.GetComponent<moveTargetLogic>() && !m_moveTarget.GetComponent<moveTargetLogic>().m_showAction)
			{
				// Flipped before getType reads it, so the first entry sends m_type and the second
				// sends its reverse; ROTATE is sent unchanged every time.
				isOpne = !isOpne;

				m_moveTarget.GetComponent<moveTargetLogic>().showAction(getType(m_type), m_actionEnableTime, m_moveSpeed);

                // Sprite ids come in pairs per switch: e.g. m_switchId 2 shows 4 when closed and 5
                // when open.
                this.GetComponent<tk2dSprite>().SetSprite((isOpne ? 1 : 0) + 2 * m_switchId);
				
			}
		}
    }


	SWITCH_TYPE getType(SWITCH_TYPE curtype)
	{
		if(!isOpne)//key up--
		{
			switch(curtype)
			{
				case SWITCH_TYPE.MOVE_LEFT:
					return SWITCH_TYPE.MOVE_RIGHT;
				case SWITCH_TYPE.MOVE_RIGHT:
					return SWITCH_TYPE.MOVE_LEFT;
				case SWITCH_TYPE.MOVE_UP:
					return SWITCH_TYPE.MOVE_DOWN;
				case SWITCH_TYPE.MOVE_DOWN:
					return SWITCH_TYPE.MOVE_UP;		
			}
		}

		return curtype;
	}

	

}
