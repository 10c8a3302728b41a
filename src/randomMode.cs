/*
 * Moves the second-world view left and right through a list of slot indices, holding each for
 * m_changeIdDelayTime seconds. The timer runs only while the second world is shown, the game is
 * not paused, gameState is not 2 and no cinema is playing.
 */
using UnityEngine;

public class randomMode : MonoBehaviour {

	public RANDOM_TYPE m_type;
	public float m_offsetTime;
	private int m_state;
	private float m_maxTime;
	public static randomMode m_instance;

	public float m_changeIdDelayTime = 3;
	public float m_count_x = 2;
	public float m_count_y = 2;
	private int m_curAction;
	public int[] m_actionList;

	void Start () {
		m_instance = this;
		m_maxTime = m_changeIdDelayTime;
		m_curAction = 0;
	}

	private bool firstLogin;
	private float x;
	public void initCameraPos()
	{
		if(!firstLogin)
		{
			firstLogin = true;
			updataCameraPos();
		}
	}
	
	private void updataCameraPos()
	{
		switch(m_type)
		{
		case RANDOM_TYPE.MOVE_LEFT_RIGHT:
			
			// The view centre is slot/count plus half a slot, so with m_count_x 2 and slot 1, x is
			// 0.75 and the width is 0.5.
			x =  m_actionList[m_curAction] * 1f/m_count_x + 1f/m_count_x/2;
			game.m_instance.randomSecordWorld(new Vector3(x,0,0),1f/m_count_x,1,false);
			break;
		case RANDOM_TYPE.MOVE_UP_DOWN:
			break;
		case RANDOM_TYPE.MOVE_RANDOM_UPLEFT:
			break;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (game.m_instance.m_pause || game.m_instance.m_gameState == 2 || Utils.m_instance.m_cinemaState) {
			return;
		}
		
		if (!game.m_instance.m_showSecondWorld) {
			return;
		}
		switch(m_type)
		{
		case RANDOM_TYPE.MOVE_LEFT_RIGHT:
			if(m_state == 0)
			{
				m_changeIdDelayTime -= Time.deltaTime;
				if(m_changeIdDelayTime <= 0)
				{
					m_state ++;
				}
			}else
			{
				m_curAction++;
				// m_actionList must end with -1; reaching it wraps back to the first slot.
				if(m_actionList[m_curAction] == -1)
				{
					m_curAction =0;
				}
				
				m_changeIdDelayTime = m_maxTime;
				updataCameraPos();
				m_state = 0;
			}
			break;
		case RANDOM_TYPE.MOVE_UP_DOWN:
			break;
		case RANDOM_TYPE.MOVE_RANDOM_UPLEFT:
			break;
		}
	}
}
