/*
 * Breaks up an object in timed steps once showBomp is called. A four-second countdown runs, paused
 * with the game, and the child tk2dSprite blinks during its last two seconds. At the end the
 * collider is removed, the sprite hidden and two ice effects spawned in its place.
 */
using UnityEngine;

public class phyrectLogic : MonoBehaviour {
	[HideInInspector]
	public bool m_showBompAction;
	private int colordir;
	
	private int mapTag;
	private float colora = 1;
	private float m_delayTime = 4;
	// Use this for initialization
	void Start () 
	{
		m_showBompAction = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (game.m_instance.m_pause) {
			return;
		}
		if(m_showBompAction)
		{
			m_delayTime -=Time.deltaTime;
			if(m_delayTime <= 2 && GetComponentInChildren<tk2dSprite>())
			{
				if(colordir == 0)
				{
					// Alpha changes by 2 per second, so each fade out or in takes about half a
					// second.
					colora -= Time.deltaTime*2;
					if(colora <= 0)
					{
						colordir = 1;
					}
				}else
				{
					colora += Time.deltaTime*2;
					if(colora >= 1)
					{
						colordir = 0;
					}
				}
				GetComponentInChildren<tk2dSprite>().color = new Color(1,1,1,colora);
			}
			if(m_delayTime <=0)
			{
				m_showBompAction = false;
				Destroy(gameObject.GetComponent<BoxCollider>());
				if(gameObject.GetComponentInChildren<tk2dSprite>())
				{
					gameObject.GetComponentInChildren<tk2dSprite>().gameObject.SetActive(false);
				}
				// map1 uses fx_ice1 and fx_ice2, and any other layer id uses fx_ice3 and fx_ice4;
				// each copy takes this object's parent, position and layer.
				GameObject eff = Instantiate(Utils.m_instance.load("fx/fx_ice"+ (mapTag == data.LayerId_map1?1:3)));
				eff.transform.parent = transform.parent.transform;
				eff.transform.position = this.transform.position;
				eff.gameObject.layer = gameObject.layer;
				
				eff = Instantiate(Utils.m_instance.load("fx/fx_ice"+ (mapTag == data.LayerId_map1?2:4)));
				eff.transform.parent = transform.parent.transform;
				eff.transform.position = this.transform.position;
				eff.gameObject.layer = gameObject.layer;
			}
		}
	}
	
	public void showBomp(int layerId)
	{
		m_showBompAction = true;
		mapTag = layerId;
	}
}
