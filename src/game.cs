using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// The game scene's script: loads the current level's map, counts its torches and wins the level when
/// the last one is lit, and runs the second world's window and the game buttons. m_gameState is 0
/// before the level starts, 1 while it is played and 2 once it is won.
/// </summary>
public class game : MonoBehaviour {

	public static game m_instance;

	public Transform layer_ui;
	public Transform layer_map;
	public Transform layer_colorback;
	public GameObject button_changeCamera;
	public Camera m_cam1Canmera;
	public Camera m_cam2Canmera;

	[HideInInspector]
	public GameObject m_hero;
	[HideInInspector]
	public GameObject m_hero2;
	public Dictionary<string,GameObject> m_dict_hero;

	[HideInInspector]
	public bool m_pause = false;
	[HideInInspector]
	public int m_gameState = 0;
	[HideInInspector]
	public int m_hjCount = 0;
	[HideInInspector]
	public int m_maxHjCount = 0;
	public float m_moveSpeed = 2;
	[HideInInspector]
	public bool m_showSecondWorld = false;
	[HideInInspector]
	public int m_gameEndState = 0;

	private float m_walkSpeed;

	void Start () {
		m_instance = this;
		m_walkSpeed = m_moveSpeed;

		// A level whose map is not shipped opens without one.
		GameObject map = Utils.m_instance.load("map/" + Utils.m_instance.m_cruPlayLevel);
		if(map)
		{
			GameObject mapData = Instantiate(map);
			mapData.transform.parent = layer_map;
			mapData.name = "data";
		}

		m_dict_hero = new Dictionary<string, GameObject>();
		GameObject[] heros = GameObject.FindGameObjectsWithTag("player");
		for(int i = 0; i < heros.Length; i++)
		{
			m_dict_hero[heros[i].name] = heros[i];
		}
		m_hero = heros.Length > 0 ? heros[0] : null;
		m_hero2 = heros.Length > 1 ? heros[1] : null;

		m_cam2Canmera.enabled = m_showSecondWorld;
		m_gameState = 1;

		button_changeCamera.GetComponent<tk2dButton>().ButtonPressedEvent += event_changeCamera;
		layer_ui.FindChild("TR/data/btn_usetorch").GetComponent<tk2dButton>().ButtonPressedEvent += event_useTorch;

		Iap.m_instance.initData();
		updateHjData(0);
	}

	void Update () {
		// The ending cutscene sets state 6 when it closes.
		if(m_gameEndState == 6)
		{
			m_gameEndState = 0;
			audionlogic.m_instance.StopEffMusic();
			Utils.m_instance.LoadLevelAsync("level");
		}
	}

	/// <summary>
	/// Counts the torches still unlit and shows the count; lighting the last one wins the level.
	/// </summary>
	public void updateHjData(int offset)
	{
		m_hjCount += offset;
		layer_ui.FindChild("TL/data/hj").GetComponent<tk2dTextMesh>().text = "x" + m_hjCount;
		if(offset < 0 && m_hjCount <= 0 && m_gameState == 1)
		{
			m_gameState = 2;
			Utils.m_instance.loadLayer_evaluate();
		}
	}

	/// <summary>
	/// The rating prompt's answers come here. The prologue counts as seen; a level that ends a chapter
	/// not yet bought opens the chapter offer, whose exit goes on to gameWinContinue.
	/// </summary>
	public void initGameWin()
	{
		audionlogic.m_instance.StopEffMusic();
		Utils.m_instance.m_xuyanState = true;
		int curLevel = Utils.m_instance.m_cruPlayLevel;
		if(data.toBuyLevel(curLevel))
		{
			Iap.m_instance.toBuyLevel = true;
			Iap.m_instance.savaCurLevel = curLevel;
			Iap.m_instance.loadShop(shopId.buyLevel);
		}
		else
		{
			gameWinContinue();
		}
	}

	/// <summary>
	/// The next level costs one stamina; with none left the shop opens, and Iap goes on from there.
	/// After the last level the player goes back to level select.
	/// </summary>
	public void gameWinContinue()
	{
		if(Utils.m_instance.m_save_hpData <= 0)
		{
			Iap.m_instance.toContinueGame = true;
			Iap.m_instance.loadShop(shopId.shop);
			return;
		}

		Utils.m_instance.m_cruPlayLevel++;
		Utils.m_instance.m_lastPlayLevel = Utils.m_instance.m_cruPlayLevel;
		if(Utils.m_instance.m_cruPlayLevel >= data.MAXLevel)
		{
			Utils.m_instance.saveData();
			Utils.m_instance.LoadLevelAsync("level");
			return;
		}
		if(Utils.m_instance.m_cruPlayLevel > Utils.m_instance.m_saveMaxLevel)
		{
			Utils.m_instance.m_saveMaxLevel = Utils.m_instance.m_cruPlayLevel;
		}
		Iap.m_instance.updateData("hp", -1);
		Utils.m_instance.LoadLevelAsync("game");
	}

	/// <summary>
	/// Fades the game UI out for a cutscene, and back in after it, when the heroes walk again.
	/// </summary>
	public void hideUi(bool hide)
	{
		tk2dSprite[] sprites = layer_ui.GetComponentsInChildren<tk2dSprite>();
		for(int i = 0; i < sprites.Length; i++)
		{
			sprites[i].DOColor(new Color(1,1,1,hide ? 0 : 1), 0.8f);
		}
		tk2dTextMesh[] texts = layer_ui.GetComponentsInChildren<tk2dTextMesh>();
		for(int i = 0; i < texts.Length; i++)
		{
			texts[i].DOColor(new Color(1,1,1,hide ? 0 : 1), 0.8f);
		}
		if(!hide)
		{
			m_moveSpeed = m_walkSpeed;
		}
	}

	/// <summary>
	/// True when the screen point lies inside the second camera's window, at least margin pixels
	/// from its edges.
	/// </summary>
	public bool isInSecondCam(Vector3 screenPoint, float margin)
	{
		Rect rect = m_cam2Canmera.pixelRect;
		return screenPoint.x > rect.xMin + margin && screenPoint.x < rect.xMax - margin
			&& screenPoint.y > rect.yMin + margin && screenPoint.y < rect.yMax - margin;
	}

	/// <summary>
	/// Places the second world's window, as fractions of the screen: its left edge at pos.x when
	/// moveScreen, else centred on pos.x; w wide, h high, centred vertically.
	/// </summary>
	public void randomSecordWorld(Vector3 pos, float w, float h, bool moveScreen = false)
	{
		float x = moveScreen ? pos.x : pos.x - w / 2;
		m_cam2Canmera.rect = new Rect(x, (1 - h) / 2, w, h);
	}

	/// <summary>
	/// Opens or closes the second world's window; on opening, the level's window mode places it.
	/// </summary>
	public void showCinemaSceondWorld()
	{
		m_showSecondWorld = !m_showSecondWorld;
		m_cam2Canmera.enabled = m_showSecondWorld;
		if(m_showSecondWorld)
		{
			if(randomMode.m_instance)
			{
				randomMode.m_instance.initCameraPos();
			}
			else if(scaleMode.m_instance)
			{
				scaleMode.m_instance.initCameraPos();
			}
		}
	}

	void event_changeCamera(tk2dButton source)
	{
		// While the cutscene's hand points at the button, the press goes on with that cutscene.
		if(button_changeCamera.transform.FindChild("hand").gameObject.activeSelf)
		{
			cinemaScene.m_instance.showSecondWorldEvent();
			showCinemaSceondWorld();
			return;
		}
		showCinemaSceondWorld();
		endKeyWait();
	}

	void event_useTorch(tk2dButton source)
	{
		// While a cutscene plays, the button only ends its key wait.
		if(Utils.m_instance.m_cinemaState)
		{
			endKeyWait();
			return;
		}
		Iap.m_instance.loadShop(shopId.buyLitAllTorchs);
	}

	void endKeyWait()
	{
		if(Utils.m_instance.m_cinemaState && cinemaScene.m_instance && cinemaScene.m_instance.m_waitKey)
		{
			cinemaScene.m_instance.endWaitKey();
		}
	}

	/// <summary>
	/// A tap on an unlit torch offers to light it with a prop.
	/// </summary>
	void OnTap(TapGesture gesture)
	{
		if(m_gameState != 1 || m_pause || Utils.m_instance.m_cinemaState || gesture.Selection == null)
		{
			return;
		}
		hjlogic torch = gesture.Selection.GetComponent<hjlogic>();
		if(torch && !torch.islit)
		{
			Iap.m_instance.m_singleTorch = gesture.Selection;
			Iap.m_instance.loadShop(shopId.buyLitSingleTorch);
		}
	}
}
