/*
 * Acts as a game-wide service object. Start sets defaults, loads per-language cinema text and tip
 * text from JSON resources, then overwrites the defaults from PlayerPrefs when a save exists. Only
 * after that does it reset the daily counters if the stored day differs from today. Update counts
 * play time and regenerates hit points on a wall-clock timer whose start stamp is saved, so
 * regeneration continues across sessions. Other scripts reach it through the static m_instance and
 * a cached prefab loader that is emptied on every scene change.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using System.Text;
using LitJson;

public class Utils : MonoBehaviour
{		
	public channelID m_channelid;
	/// <summary>
	/// Day number (local ticks divided by TicksPerDay) of the last session; the default of -1 makes
	/// the daily reset in Start run when no save exists.
	/// </summary>
	public int m_save_curDay = -1;
	/// <summary>
	/// Current hit points; Start defaults it to 6, and Update raises it by regeneration up to
	/// data.MAXHP.
	/// </summary>
	public int m_save_hpData;
	public int m_save_torchPropData;
	/// <summary>
	/// Reset to 0 together with the other daily fields when a new day starts.
	/// </summary>
	public int m_save_curGetRewardId;
	/// <summary>
	/// Seconds played today, accumulated from Time.deltaTime in Update and cleared when the day
	/// changes.
	/// </summary>
	public float m_save_playTime;
	public bool m_soundEnabled = true;
	public bool m_musicEnabled = true;
	/// <summary>
	/// One flag per play-time reward, sized data.MAXREWARDLENTH in Start and cleared each new day;
	/// a saved array replaces it with whatever length was stored.
	/// </summary>
	public bool[] m_save_PlayTimeReward;
	public bool m_save_buyTip;
	public bool m_save_buyNewUserReward;
	public bool m_save_playLevelTeach;
	public CUR_VERSION m_version;
	/// <summary>
	/// Compared with CUR_LAN.YOUMUZI in Start and getCinemaText; in that state only the cn text is
	/// loaded and returned.
	/// </summary>
	public CUR_LAN m_curLanState;
        public bool TestMode = false;
	
	public float m_musicVolume = 1.0f;		
	public float m_soundVolume = 1.0f;		

	[HideInInspector]
	public string m_curLan_Ios = "null";
	[HideInInspector]
	public int m_saveFirstCinemaTeachCount = 0;
	[HideInInspector]
	public bool m_saveIsPlayCinema_level1 = false;
	[HideInInspector]
	public bool m_saveIsPlayCinema_level4 = false;


	[HideInInspector]
	public bool m_rePlayHideGameInfo = false;
	[HideInInspector]
	public bool m_useMainMusic = false;


	/// <summary>
	/// Stays -1 until loaded; any value that matches no languageConstant makes getCinemaText fall
	/// back to English.
	/// </summary>
	public int m_curLanguageId = -1;
	public int m_cruPlayLevel = 0;
	public int m_curLevelPage = 0;
	public int m_saveMaxLevel = 0;
	[HideInInspector]
	public int m_lastPlayLevel = -1;
	public bool m_xuyanState;
	/// <summary>
	/// Assigned only in Start, so code that runs before this object's Start cannot rely on it.
	/// </summary>
	public static Utils m_instance;

	public AudioClip[] m_musicClip;

	[HideInInspector]
	public bool m_cinemaState = false;
	/// <summary>
	/// Sized data.MAXCinemaCount and cleared in Start; loadData and saveData do not include it.
	/// </summary>
	public bool[] m_saveCinmaState;
	[HideInInspector]
	public bool m_rePlayTeach = false;

	[HideInInspector]
	public bool m_gameOver = false;

	/// <summary>
	/// Seconds left in the regeneration period counted from m_saveAddHpCgTime; not saved, so Start
	/// resets it to the full period before the saved stamp is loaded.
	/// </summary>
	private int m_cruCgTime = 1;
	/// <summary>
	/// The open rating layer; changeColorA checks it because the iTween callback can fire after the
	/// layer is destroyed.
	/// </summary>
	private GameObject layer_evealuate;		

	/// <summary>
	/// One text entry per id with one string per language; m_cn_f is read from the JSON key cht.
	/// </summary>
	public struct cinematextdata
	{
		public string m_en;
		public string m_cn;
		public string m_de;	
		public string m_fr;	
		public string m_ru;	
		public string m_pt;	
		public string m_cn_f;	
	}

	public struct tiptextdata
	{
		public string m_tip1;
		public string m_tip2;	
	}

	/// <summary>
	/// Indexed by text id in getCinemaText, so an id past the JSON entry count throws.
	/// </summary>
	public cinematextdata[] m_cinemaTextData;
	public tiptextdata[] m_tipTextData;

	/// <summary>
	/// Cache from Resources path to loaded prefab, filled by load and emptied by LoadLevel and
	/// LoadLevelAsync.
	/// </summary>
	public Dictionary<string,GameObject> m_dict_gameObj;


	/// <summary>
	/// Seconds until the next hit point, recomputed every frame in Update; it drops to zero or
	/// below when one or more points are due.
	/// </summary>
	public int curCGTime = 0;

	[HideInInspector]
	public int m_saveAddHpCgTime;
	private int m_maxCgTime;

	//播放视频
	public void loadCinema(int cinemaid)
	{
		// Only one cinema layer runs at a time: while m_cinemaState is true the request is
		// dropped, not queued.
		if(m_cinemaState)//已经在播放动画
		{
			return ;
		}
        // The layer is parented to this object and placed at z -30 before initCinema receives the
        // id.
        GameObject player = Instantiate(Resources.Load("layer/layer_cinema")) as GameObject;
		player.transform.parent = transform;
		player.transform.position = new Vector3(0, 0, -30);		
		player.GetComponent<cinemaScene>().initCinema(cinemaid);
	}

	//评价
	public void loadLayer_evaluate(){
		layer_evealuate = Instantiate(Resources.Load("layer/pingjia")) as GameObject;
		layer_evealuate.transform.parent = transform;
		layer_evealuate.transform.position = new Vector3(0,0,-35);
		// Text ids 71 to 73 fill the message and the two button labels in the current language.
		layer_evealuate.transform.FindChild("data/info/mess/bar/text").GetComponent<UILabel>().text = m_instance.getCinemaText(71);
		layer_evealuate.transform.FindChild("data/btn_yes/info/mess/bar/text").GetComponent<UILabel>().text = m_instance.getCinemaText(72);
		layer_evealuate.transform.FindChild("data/btn_no/info/mess/bar/text").GetComponent<UILabel>().text = m_instance.getCinemaText(73);

        // Both handlers destroy the layer and then call game.m_instance.initGameWin, so either
        // choice continues to the win screen.
        layer_evealuate.transform.FindChild("data/btn_yes").GetComponent<tk2dButton>().ButtonPressedEvent += event_toEvaluate;
        layer_evealuate.transform.FindChild("data/btn_no").GetComponent<tk2dButton>().ButtonPressedEvent += event_exitEvaluate;

		// Fade-in: the backdrop goes from alpha 0 to 0.7 over one second and every tk2dSprite from
		// 0 to 1. Labels start invisible and are faded by the iTween value below.
		SpriteRenderer back = layer_evealuate.transform.FindChild("data/back").GetComponent<SpriteRenderer>();
		back.color = new Color(1,1,1,0.0f);
		back.DOColor(new Color(1,1,1,0.7f),1f);
		
		tk2dSprite[] all_tk2dSprite = layer_evealuate.transform.GetComponentsInChildren<tk2dSprite>();
		for(int i = 0; i < all_tk2dSprite.Length; i++)
		{
			all_tk2dSprite[i].color = new Color(1,1,1,0.0f);
			all_tk2dSprite[i].DOColor(new Color(1,1,1,1),1f);
		}

		UILabel[] all_labels = layer_evealuate.transform.GetComponentsInChildren<UILabel>();
		for(int i = 0; i < all_labels.Length; i++){
			all_labels[i].color = new Color(1,1,1,0.0f);
		}

		// iTween sends values from 0 to 1 over one second to changeColorA on this object by method
		// name, so renaming that method stops the label fade.
		Hashtable hallTable = new Hashtable();
		hallTable.Add("delay",0);
		hallTable.Add("from",0);
		hallTable.Add("to",1);
		hallTable.Add("time",1f);
		hallTable.Add("onupdate","changeColorA");
		iTween.ValueTo(gameObject,hallTable);
	}

	/// <summary>
	/// Applies the tweened alpha to the three labels of the rating layer, returning early if the
	/// layer is already destroyed, since the tween can outlive it.
	/// </summary>
	void changeColorA(float newValue){
		if(!layer_evealuate) return;
		layer_evealuate.transform.FindChild("data/btn_yes/info/mess/bar/text").GetComponent<UILabel>().color = new Color(1,1,1,newValue);
		layer_evealuate.transform.FindChild("data/btn_no/info/mess/bar/text").GetComponent<UILabel>().color = new Color(1,1,1,newValue);
		layer_evealuate.transform.FindChild("data/info/mess/bar/text").GetComponent<UILabel>().color = new Color(1,1,1,newValue);
	}
	
	/// <summary>
	/// source is the yes button at data/btn_yes, so its parent's parent is the layer root that gets
	/// destroyed.
	/// </summary>
	void event_toEvaluate(tk2dButton source)
	{
		string appStoreLink = "https://www.baidu.com";
		Application.OpenURL(appStoreLink);
		DestroyObject(source.transform.parent.parent.gameObject);
		game.m_instance.initGameWin();						
	}	

	/// <summary>
	/// Same cleanup as the yes button, without opening a page.
	/// </summary>
	void event_exitEvaluate(tk2dButton source)
	{		
		DestroyObject(source.transform.parent.parent.gameObject);
		game.m_instance.initGameWin();						
	}	

	void Awake()
	{
		
	}
		
	/// <summary>
	/// Order matters: defaults are set first, text resources are loaded, saved values then
	/// overwrite the defaults, and only afterwards is the day check run against the loaded day.
	/// </summary>
	void Start()
	{
		m_instance = this;

		m_dict_gameObj = new Dictionary<string, GameObject>();

		m_cruPlayLevel = 0;
		m_saveMaxLevel = 0;
		m_lastPlayLevel = -1;

		m_curLanguageId = -1;
		m_saveFirstCinemaTeachCount = 0;
		m_curLan_Ios = "null";
		m_saveIsPlayCinema_level1 = false;
		m_saveIsPlayCinema_level4 = false;

		m_saveCinmaState = new bool[data.MAXCinemaCount];
		for(int i = 0; i < m_saveCinmaState.Length; ++i)
		{
			m_saveCinmaState[i] = false;
		}
	
		m_save_PlayTimeReward = new bool[data.MAXREWARDLENTH];		
		for(int i = 0; i < m_save_PlayTimeReward.Length; ++i)
		{
			m_save_PlayTimeReward[i] = false;
		}			

		m_save_buyTip = false;
		m_save_hpData = 6;
		m_save_torchPropData = 0;
		m_save_curDay = -1;
		m_save_buyNewUserReward = false;
		m_save_playTime = 0;

		// One life regenerates every 600 seconds; the timestamp below is in whole seconds.
		m_maxCgTime = 600;
		m_cruCgTime = m_maxCgTime;
		// Stamped before loadData so that a new player's regeneration period starts now; a saved
		// stamp replaces it.
		m_saveAddHpCgTime = TickToSec(System.DateTime.Now.Ticks);		

		// Each JSON entry is one text id; the YOUMUZI branch fills only m_cn, leaving the other
		// language fields null.
		string strData = ((TextAsset)Resources.Load("cinemaData/ctext")).text;
		JSONNode node = JSON.Parse(strData);		
		m_cinemaTextData = new cinematextdata[node.Count];
		if(m_curLanState == CUR_LAN.YOUMUZI)
		{
			for(int i = 0; i < node.Count; ++i)
			{
				m_cinemaTextData[i].m_cn = node[i]["cn"].ToString();
				// Entries 18, 90 and 92 get the text of entries 68, 91 and 93 appended to them.
				if(i == 18)
				{
					m_cinemaTextData[i].m_cn += node[68]["cn"].ToString();
				}
				else if(i == 90)
				{
					m_cinemaTextData[i].m_cn += node[91]["cn"].ToString();
				}
				else if(i == 92)
				{
					m_cinemaTextData[i].m_cn += node[93]["cn"].ToString();
				}
				// Backslashes are removed and each + becomes a line break; this runs after any
				// appending, so the appended text is cleaned too.
				m_cinemaTextData[i].m_cn = m_cinemaTextData[i].m_cn.Replace("\\", string.Empty);	
				m_cinemaTextData[i].m_cn = m_cinemaTextData[i].m_cn.Replace("+", "\n");	
			}
		}
		else
		{
			// Same appending and cleanup as above, applied to all seven language fields.
			for(int i = 0; i < node.Count; ++i)
			{
				m_cinemaTextData[i].m_cn = node[i]["cn"].ToString();
				m_cinemaTextData[i].m_en = node[i]["en"].ToString();
				m_cinemaTextData[i].m_de = node[i]["de"].ToString();
				m_cinemaTextData[i].m_fr = node[i]["fr"].ToString();
				m_cinemaTextData[i].m_ru = node[i]["ru"].ToString();
				m_cinemaTextData[i].m_pt = node[i]["pt"].ToString();
				m_cinemaTextData[i].m_cn_f = node[i]["cht"].ToString();
				if(i == 18)
				{
					m_cinemaTextData[i].m_cn += node[68]["cn"].ToString();
					m_cinemaTextData[i].m_en += node[68]["en"].ToString();
					m_cinemaTextData[i].m_de += node[68]["de"].ToString();
					m_cinemaTextData[i].m_fr += node[68]["fr"].ToString();
					m_cinemaTextData[i].m_ru += node[68]["ru"].ToString();
					m_cinemaTextData[i].m_pt += node[68]["pt"].ToString();
					m_cinemaTextData[i].m_cn_f += node[68]["cht"].ToString();
				}
				else if(i == 90)
				{
					m_cinemaTextData[i].m_cn += node[91]["cn"].ToString();
					m_cinemaTextData[i].m_en += node[91]["en"].ToString();
					m_cinemaTextData[i].m_de += node[91]["de"].ToString();
					m_cinemaTextData[i].m_fr += node[91]["fr"].ToString();
					m_cinemaTextData[i].m_ru += node[91]["ru"].ToString();
					m_cinemaTextData[i].m_pt += node[91]["pt"].ToString();
					m_cinemaTextData[i].m_cn_f += node[91]["cht"].ToString();
				}
				else if(i == 92)
				{
					m_cinemaTextData[i].m_cn += node[93]["cn"].ToString();
					m_cinemaTextData[i].m_en += node[93]["en"].ToString();
					m_cinemaTextData[i].m_de += node[93]["de"].ToString();
					m_cinemaTextData[i].m_fr += node[93]["fr"].ToString();
					m_cinemaTextData[i].m_ru += node[93]["ru"].ToString();
					m_cinemaTextData[i].m_pt += node[93]["pt"].ToString();
					m_cinemaTextData[i].m_cn_f += node[93]["cht"].ToString();
				}
				m_cinemaTextData[i].m_cn = m_cinemaTextData[i].m_cn.Replace("\\", string.Empty);	
				m_cinemaTextData[i].m_cn = m_cinemaTextData[i].m_cn.Replace("+", "\n");	

				m_cinemaTextData[i].m_en = m_cinemaTextData[i].m_en.Replace("\\", string.Empty);	
				m_cinemaTextData[i].m_en = m_cinemaTextData[i].m_en.Replace("+", "\n");	

				m_cinemaTextData[i].m_de = m_cinemaTextData[i].m_de.Replace("\\", string.Empty);	
				m_cinemaTextData[i].m_de = m_cinemaTextData[i].m_de.Replace("+", "\n");		

				m_cinemaTextData[i].m_fr = m_cinemaTextData[i].m_fr.Replace("\\", string.Empty);	
				m_cinemaTextData[i].m_fr = m_cinemaTextData[i].m_fr.Replace("+", "\n");	

				m_cinemaTextData[i].m_ru = m_cinemaTextData[i].m_ru.Replace("\\", string.Empty);	
				m_cinemaTextData[i].m_ru = m_cinemaTextData[i].m_ru.Replace("+", "\n");	
	
				m_cinemaTextData[i].m_pt = m_cinemaTextData[i].m_pt.Replace("\\", string.Empty);	
				m_cinemaTextData[i].m_pt = m_cinemaTextData[i].m_pt.Replace("+", "\n");	

				m_cinemaTextData[i].m_cn_f = m_cinemaTextData[i].m_cn_f.Replace("\\", string.Empty);	
				m_cinemaTextData[i].m_cn_f = m_cinemaTextData[i].m_cn_f.Replace("+", "\n");	

			}

		}
		

		// Tip text uses the same entry layout with keys tip1 and tip2, and gets no cleanup.
		strData =((TextAsset)Resources.Load("cinemaData/tip")).text;
		node = JSON.Parse(strData);		
		m_tipTextData = new tiptextdata[node.Count];
		for(int i = 0; i < node.Count; ++i)
		{								
			m_tipTextData[i].m_tip1 = node[i]["tip1"].ToString();	
			m_tipTextData[i].m_tip2 = node[i]["tip2"].ToString();	
		}


		// haveData only checks the m_saveMaxLevel key, so any of the other keys that is missing
		// reads back as 0 or false.
		if(haveData())
		{
			loadData();
		}

		System.DateTime theTime = System.DateTime.Now;
		// Whole days since DateTime ticks began, in local time; crossing local midnight raises the
		// value by one and triggers the reset.
		int today = (int)(theTime.Ticks / System.TimeSpan.TicksPerDay);
		if(m_save_curDay != today)//昨天没玩，重置数据
		{			
			m_save_curDay = today;						
			m_save_playTime = 0;			
			m_save_curGetRewardId = 0;
			for(int i = 0; i < m_save_PlayTimeReward.Length; ++i)
			{
				m_save_PlayTimeReward[i] = false;
			}	
		}		
	}

	/// <summary>
	/// Instantiates a cached prefab at pos.x and pos.y, 30 units below this object's z, then
	/// parents it here and names it effname.
	/// </summary>
	public GameObject addeff(string file, Vector3 pos, string effname)
	{
		GameObject eff = GameObject.Instantiate(Utils.m_instance.load(file));
		
		eff.transform.position = new Vector3(pos.x, pos.y, this.transform.position.z - 30);
		eff.transform.parent = this.transform;
		eff.name = effname;
		
		return eff;
	}

	/// <summary>
	/// In the YOUMUZI state m_cn is returned whatever the id. Otherwise English is the fallback, so
	/// an unset language id of -1 returns m_en.
	/// </summary>
	public string getCinemaText(int id)
	{
		if(m_curLanState == CUR_LAN.YOUMUZI)
		{
			return m_cinemaTextData[id].m_cn;
		}

		if(m_curLanguageId == languageConstant.cn)
		{
			return m_cinemaTextData[id].m_cn;
		}
		else if(m_curLanguageId == languageConstant.de)
		{
			return m_cinemaTextData[id].m_de;
		}
		else if(m_curLanguageId == languageConstant.fr)
		{
			return m_cinemaTextData[id].m_fr;
		}
		else if(m_curLanguageId == languageConstant.ru)
		{
			return m_cinemaTextData[id].m_ru;
		}
		else if(m_curLanguageId == languageConstant.pt)
		{
			return m_cinemaTextData[id].m_pt;
		}
		else if(m_curLanguageId == languageConstant.cn_f)
		{
			return m_cinemaTextData[id].m_cn_f;
		}

		return m_cinemaTextData[id].m_en;
	}


	/// <summary>
	/// Loads a Resources path once and returns the cached object afterwards; a path that loads
	/// nothing caches null, so later calls return null without retrying.
	/// </summary>
	public GameObject load(string name)
	{
		GameObject obj;
		if(!m_dict_gameObj.ContainsKey(name))
		{
            obj = Resources.Load(name) as GameObject;
			m_dict_gameObj.Add(name, obj);			
		}
		else
		{			
			m_dict_gameObj.TryGetValue(name,out obj);
		}
		return obj;
	}


	public void LoadLevel(string level)
	{
		// Clearing the cache first drops its references, so UnloadUnusedAssets can free those
		// prefabs before the new scene loads.
		m_dict_gameObj.Clear();
		Resources.UnloadUnusedAssets ();
		Application.LoadLevel(level);
	}
	
	public void LoadLevelAsync(string targetScene)
	{
		m_dict_gameObj.Clear();
		Resources.UnloadUnusedAssets ();
		// The game scene is reached through the loadgame scene; every other name loads directly.
		if(targetScene == "game")
				Application.LoadLevelAsync("loadgame");
		else	Application.LoadLevelAsync(targetScene);
	}

	void Update () 
    {	
		// Escape is forwarded to Iap.m_instance.toExit when that instance exists.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(Iap.m_instance)
			{
				Iap.m_instance.toExit();
			}
		}

		m_save_playTime += Time.deltaTime;
		int curTicTime = TickToSec(System.DateTime.Now.Ticks);
		// Seconds still left = period remaining at stamp time minus seconds elapsed since the
		// stamp.
		curCGTime = m_cruCgTime - (curTicTime - m_saveAddHpCgTime) ;
		if(curCGTime <= 0)
		{
			// Example: with 600 left at the stamp and 1500 s elapsed, curCGTime is -900, so offset
			// is 1 and addhp is 2. Then 900 % 600 = 300 sets a new period of 300 s, so points
			// arrive at 600 and 1200 s and the next one at 1800 s.
			int offset = -curCGTime / m_maxCgTime;
			int addhp = offset + 1;
			// At full hit points nothing is added, but the period is still restarted below, so
			// time spent at the cap earns nothing later.
			if(m_save_hpData < data.MAXHP)
			{
				int tempOldHp = m_save_hpData;
				m_save_hpData += addhp;

				// Clamps so that a long absence never pushes hit points past data.MAXHP.
				if(m_save_hpData >= data.MAXHP)
				{
					m_save_hpData = data.MAXHP;
				}
				if(Iap.m_instance)
				{
					// Notifies Iap.m_instance of the hp change when that instance exists.
					Iap.m_instance.updateData("hp",0);
				}
			}

			// Carries the leftover seconds into the next period and restamps now, keeping the
			// regeneration grid aligned; at exactly zero the new period is the full 600.
			m_cruCgTime = m_maxCgTime - (-curCGTime % m_maxCgTime);
			m_saveAddHpCgTime = TickToSec(System.DateTime.Now.Ticks);
			curCGTime = m_cruCgTime - (curTicTime - m_saveAddHpCgTime) ;
		}
		
	}

	/// <summary>
	/// Reference point that TickToSec subtracts; stamps are only compared with each other in
	/// Update, so its value cancels out of the differences.
	/// </summary>
	private static System.DateTime t_data;

	/// <summary>
	/// Converts ticks to whole seconds past t_data: ticks to milliseconds first, then integer
	/// division by 1000 truncates.
	/// </summary>
	public static int TickToSec(long tick)
	{
		return (int)((tick - t_data.Ticks) / System.TimeSpan.TicksPerMillisecond / 1000);
	}

	public void clear(Transform obj)
	{
		// Walks children from last to first so the indexes of unvisited children stay valid;
		// Destroy takes effect at the end of the frame.
		for(int i = obj.childCount - 1; i >= 0; i--)
		{
			Object.Destroy(obj.GetChild(i).gameObject);
		}
	}

	/// <summary>
	/// Each field reads the PlayerPrefs key of its own name; a missing int or float reads as 0 and
	/// a missing bool as false.
	/// </summary>
	public void loadData()
	{
		m_saveMaxLevel = getInt("m_saveMaxLevel");
		m_xuyanState = getBool("m_xuyanState");
		m_curLanguageId = getInt("m_curLanguageId");
		m_lastPlayLevel =  getInt("m_lastPlayLevel");

		m_saveFirstCinemaTeachCount = getInt("m_saveFirstCinemaTeachCount");
		m_saveIsPlayCinema_level1 = getBool("m_saveIsPlayCinema_level1");
		m_saveIsPlayCinema_level4 = getBool("m_saveIsPlayCinema_level4");

		m_save_torchPropData = getInt("m_save_torchPropData"); 
		m_save_hpData = getInt("m_save_hpData");
		m_saveAddHpCgTime =  getInt("m_saveAddHpCgTime");

		m_save_curDay = getInt("m_save_curDay");
		m_save_playTime = getFloat("m_save_playTime");
		m_save_curGetRewardId = getInt("m_save_curGetRewardId");
		m_save_buyTip = getBool("m_save_buyTip");
		m_save_buyNewUserReward = getBool("m_save_buyNewUserReward");
		m_save_playLevelTeach = getBool("m_save_playLevelTeach");

		
		// The reward flags keep their Start-sized default unless a saved array exists; a saved
		// array brings its own length.
		if(PlayerPrefs.HasKey("m_save_PlayTimeReward"))
		{
			m_save_PlayTimeReward = GetBoolArray("m_save_PlayTimeReward");
		}
	}

	/// <summary>
	/// Writes the same keys loadData reads, then PlayerPrefs.Save flushes them to disk.
	/// </summary>
	public void saveData()
	{
		setInt("m_saveMaxLevel", m_saveMaxLevel);
		setBool("m_xuyanState", m_xuyanState);
		setInt("m_curLanguageId", m_curLanguageId);
		setInt("m_lastPlayLevel", m_lastPlayLevel);

		setInt("m_saveFirstCinemaTeachCount", m_saveFirstCinemaTeachCount);
		setBool("m_saveIsPlayCinema_level1", m_saveIsPlayCinema_level1);
		setBool("m_saveIsPlayCinema_level4", m_saveIsPlayCinema_level4);

		setInt("m_save_torchPropData", m_save_torchPropData);
		setInt("m_save_hpData", m_save_hpData);
		setInt("m_saveAddHpCgTime",m_saveAddHpCgTime);
	
		setInt("m_save_curDay",m_save_curDay);
		setFloat("m_save_playTime",m_save_playTime);
		setInt("m_save_curGetRewardId",m_save_curGetRewardId);
		setBool("m_save_buyTip", m_save_buyTip);
		setBool("m_save_buyNewUserReward",m_save_buyNewUserReward);
		setBool("m_save_playLevelTeach",m_save_playLevelTeach);
		// An empty array is not written, so any earlier stored value stays.
		SetBoolArray("m_save_PlayTimeReward",m_save_PlayTimeReward);

		PlayerPrefs.Save(); 
	}

	public bool haveData()
	{
		// m_saveMaxLevel is the marker key: saveData always writes it, so its presence means a
		// save exists.
		if(PlayerPrefs.HasKey("m_saveMaxLevel"))
		{
			return true;
		}
		return false;
	}

	public static void setInt(string key,int value)
	{
		PlayerPrefs.SetInt(key,value);
	}
	
	public static int getInt(string key)
	{
		return PlayerPrefs.GetInt(key);
	}

	public static void setBool(string key,bool value)
	{
		// Bools are stored as 1 or 0; getBool treats only 1 as true, so a missing key reads as
		// false.
		int temp = value ? 1:0;
		PlayerPrefs.SetInt(key,temp);
	}
	
	public static bool getBool(string key)
	{
		return PlayerPrefs.GetInt(key) == 1;
	}

	public static void setString(string key,string value)
	{
		PlayerPrefs.SetString(key,value);
	}
	
	public static string getString(string key)
	{
		return PlayerPrefs.GetString(key);
	}
	
	public static void setFloat(string key,float value)
	{
		PlayerPrefs.SetFloat(key,value);
	}
	
	public static float getFloat(string key)
	{
		return PlayerPrefs.GetFloat(key);
	}

	/// <summary>
	/// Set bool array.
	/// </summary>
	/// <returns><c>true</c>, if value has sucessfully been set, <c>false</c> otherwise.</returns>
	/// <param name="key">Key.</param>
	/// <param name="boolArray">Bool array.</param>
	public static bool SetBoolArray(string key, params bool[] boolArray)
	{
		// Empty input writes nothing and returns false.
		if (boolArray.Length == 0)
		{
			return false;
		}
		
		// Joins values with |, e.g. {true, false} becomes True|False, which GetBoolArray splits
		// and parses back with Convert.ToBoolean.
		StringBuilder stringBuilder = new StringBuilder();
		for (int i = 0; i < boolArray.Length - 1; ++i)
		{
			stringBuilder.Append(boolArray[i]).Append("|");
		}
		stringBuilder.Append(boolArray[boolArray.Length - 1]);
		
		try
		{ 
			PlayerPrefs.SetString(key, stringBuilder.ToString()); 
		}
		catch
		{
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Gets the bool array.
	/// </summary>
	/// <returns>The bool array.</returns>
	/// <param name="key">Key.</param>
	public static bool[] GetBoolArray(string key)
	{
		// A missing key gives an empty array rather than null; a piece that is not True or False
		// throws in Convert.ToBoolean.
		if (PlayerPrefs.HasKey(key))
		{
			string[] split		= PlayerPrefs.GetString(key).Split("|"[0]);
			bool[] boolArray	= new bool[split.Length];
			for(int i=0; i<split.Length; ++i)
			{
				boolArray[i] = System.Convert.ToBoolean(split[i]);
			}
			return boolArray;
		}
		return new bool[0];
	}

	/// <summary>
	/// Sets the int array.
	/// </summary>
	/// <param name="key">Key.</param>
	/// <param name="intArray">Int array.</param>
	public void SetIntArray(string key, int[] intArray)
	{
		// Same | format as SetBoolArray, e.g. {3, 10} becomes 3|10; empty input and write
		// exceptions are ignored without any result.
		if(intArray.Length == 0)
		{
			return;
		}
		
		StringBuilder stringBuilder = new StringBuilder();
		int i = 0;
		for(; i<intArray.Length-1; ++i)
		{
			stringBuilder.Append(intArray[i]).Append("|");
		}
		stringBuilder.Append(intArray[i]);
		
		try
		{ 
			PlayerPrefs.SetString(key, stringBuilder.ToString()); 
		}
		catch
		{
			
		}
	}
	
	/// <summary>
	/// Gets the int array.
	/// </summary>
	/// <returns>The int array.</returns>
	/// <param name="key">Key.</param>
	public int[] GetIntArray(string key)
	{
		// Returns null, not an empty array, when the key is missing; a non-integer piece throws in
		// int.Parse.
		if(PlayerPrefs.HasKey(key))
		{
			string[] split 	= PlayerPrefs.GetString(key).Split("|"[0]);
			int[] intArray 	= new int[split.Length];
			for(int i=0; i<split.Length; ++i)
			{
				intArray[i] = int.Parse(split[i]);
			}
			return intArray;
		}
		return null;
	}
	
	/// <summary>
	/// Set float array.
	/// </summary>
	/// <returns><c>true</c>, if value has sucessfully been set, <c>false</c> otherwise.</returns>
	/// <param name="key">Key.</param>
	/// <param name="floatArray">Float array.</param>
	public static bool SetFloatArray(string key, params float[] floatArray)
	{
		// Same | format as the bool array; each float is written with its default text form and
		// read back with Convert.ToSingle.
		if (floatArray.Length == 0)
		{
			return false;
		}
		
		StringBuilder stringBuilder	= new StringBuilder();
		for(int i=0; i<floatArray.Length-1; ++i)
		{
			stringBuilder.Append(floatArray[i]).Append("|");
		}
		stringBuilder.Append(floatArray[floatArray.Length-1]);
		
		try
		{ 
			PlayerPrefs.SetString(key, stringBuilder.ToString());
		}
		catch
		{
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Gets the float array.
	/// </summary>
	/// <returns>The float array.</returns>
	/// <param name="key">Key.</param>
	public static float[] GetFloatArray(string key)
	{
		// A missing key gives an empty array.
		if(PlayerPrefs.HasKey(key))
		{
			string[] split 		 = PlayerPrefs.GetString(key).Split("|"[0]);
			float[] floatArray 	 = new float[split.Length];
			for(int i=0; i<split.Length; ++i)
			{
				floatArray[i] = System.Convert.ToSingle(split[i]);
			}
			return floatArray;
		}
		return new float[0];
	}
	
	/// <summary>
	/// Sets the string array.
	/// </summary>
	/// <param name="key">Key.</param>
	/// <param name="stringArray">String array.</param>
	public static bool SetStringArray(string key, char separator, params string[] stringArray)
	{
		if (stringArray.Length == 0)
		{
			return false;	
		}
		
		try
		{ 
			// Items are joined with the given separator, so an item that contains the separator
			// splits into several items when read.
			PlayerPrefs.SetString(key, string.Join(separator.ToString(), stringArray));
		}
		catch
		{
			return false;
		}
		
		return true;
	}

	public static bool SetStringArray(string key, params string[] stringArray)
	{
		// Uses a newline separator, the only one GetStringArray splits on.
		if (!SetStringArray(key, "\n"[0], stringArray))
		{
			return false;
		}
		return true;
	}
	
	public static string[] GetStringArray(string key)
	{
		if(PlayerPrefs.HasKey(key))
		{
			// Splits on newline only, so an array stored with another separator comes back as one
			// item unless its items contain newlines.
			return PlayerPrefs.GetString(key).Split("\n"[0]);
		}
		return new string[0];
	}
	
}
