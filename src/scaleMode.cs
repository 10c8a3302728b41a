/*
 * Animates the width of the second-world view. Each active frame it reapplies the current width
 * through game.randomSecordWorld, then grows, shrinks or waits according to dir.
 */
using UnityEngine;

public class scaleMode : MonoBehaviour {

	public static scaleMode m_instance;
	public Scale_TYPE m_type;
	private bool firstLogin;
	public float m_moveSpeed= 0.02f;
	public float m_viewW = 0.35f;
	public float m_minViewW = 0.2f;
	public float m_openDelayTime = 1;
	public bool moveScreen;
	private float m_maxOpenDelayTime;
	
	void Start () 
	{
		m_instance = this;
		m_maxOpenDelayTime = m_openDelayTime;
	}
	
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
		case Scale_TYPE.MOVE_Y:
			
			game.m_instance.randomSecordWorld(new Vector3(0.5f,0,0),m_viewW,1,false);
			break;

		}
	}
	/// <summary>
	/// dir 0 grows the width until 0.985, 1 shrinks it to m_minViewW (floored at 0), and 2 waits
	/// m_openDelayTime seconds before growing again.
	/// </summary>
	int dir;
	// Update is called once per frame
	void Update () 
	{
		if (game.m_instance.m_pause || game.m_instance.m_gameState == 2 || Utils.m_instance.m_cinemaState||game.m_instance.m_gameState == 0 || Utils.m_instance.m_gameOver) {
			return;
		}
		
		if (!game.m_instance.m_showSecondWorld) {
			return;
		}

		switch(m_type)
		{
		case Scale_TYPE.MOVE_Y:
			// moveScreen places the view at x 0 and passes true instead of centring it at 0.5.
			if(moveScreen)
			{
				game.m_instance.randomSecordWorld(new Vector3(0f,0,0),m_viewW,1,true);
			}else
			{
				game.m_instance.randomSecordWorld(new Vector3(0.5f,0,0),m_viewW,1);
			}
			if(dir == 0)
			{
				// With the defaults, growing from 0.35 to 0.985 at 0.02 per second takes about 32
				// seconds.
				m_viewW += Mathf.Clamp(m_moveSpeed*Time.deltaTime,0,1.0f);
				if(m_viewW >= 0.985)
				{
					dir = 1;
				}
			}else if(dir == 1)
			{
				m_viewW -= m_moveSpeed*Time.deltaTime;
				if(m_viewW <= 0)
				{
					m_viewW = 0;
				}
				if(m_viewW <= m_minViewW)
				{
					dir = 2;
					m_openDelayTime = m_maxOpenDelayTime;
				}
			}else
			{
				m_openDelayTime -= Time.deltaTime;
				if(m_openDelayTime <= 0)
				{
					dir = 0;
				}
			}

			break;
		}
	}
}
