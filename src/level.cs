/*
 * Drives the level-select scene: it lays out the level buttons by save progress, pages the map
 * sideways by swipes or arrow buttons, and opens the settings, about, language, tip and play-time
 * reward popups over the UI layer. Start builds the map first, and initTestHeroLevel renames each
 * level button, which later lookups rely on. It then restores the page of the last played level,
 * and either plays a cinema or checks for unclaimed rewards. Most popup buttons funnel into
 * event_btnUi, which dispatches on the button's GameObject name. The popups other than settings
 * share the single layer_common reference, and m_showLayer marks an open overlay. That flag blocks
 * swipes and lets Update poll the settings sliders, while persistent state lives on
 * Utils.m_instance and is written through its saveData.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using Prime31;
using System;
using System.Collections.Generic;
using AssemblyCSharp;
using cs;

public class level : MonoBehaviour
{
	public Transform layer_ui;
	public Transform layer_map;
	public Transform layer_phy;

	/// <summary>
	/// Current map page as an offset of zero or below: 0 is the first page, -k is page k, and the
	/// map's x is m_index * 19.2.
	/// </summary>
	int m_index = 0;

	int w = 4;
	int h = 2;

	/// <summary>
	/// True while an overlay or the level start is in progress; OnSwipe ignores gestures while it
	/// is set, and Update polls the settings sliders only while it is set.
	/// </summary>
	public bool m_showLayer;

	/// <summary>
	/// Set in Start, so it is only valid once this scene's Start has run.
	/// </summary>
	public static level m_instance;
	tk2dTextMesh m_playtime;

	int m_aboutIndex;
	int m_curSelectTipPageId;
	/// <summary>
	/// Holds whichever of the play-time, about, tip or language popups was opened last; opening
	/// another one overwrites it, and the close handlers destroy whatever it points to.
	/// </summary>
	GameObject layer_common;


	void Start()
	{
		m_instance = this;

		// The tag2 marker stays hidden unless initTestHeroLevel finds the current max level and
		// shows it there.
		layer_map.FindChild ("data/tag2").transform.gameObject.SetActive (false);
		
		
		// The flag suppresses the music restart only once; it is cleared here so the next entry to
		// this scene plays track 5.
		if (Utils.m_instance.m_useMainMusic) {
			Utils.m_instance.m_useMainMusic = false;
		} else {
			audionlogic.m_instance.PlayMusic (5);
		}


		// Must run before any lookup of "data/debug…" below, because it renames every level button
		// from its numeric id to "debug" + id.
		initTestHeroLevel ();
		


		// Clamps the stored level into 0..MAXLevel-1.
		if (Utils.m_instance.m_cruPlayLevel >= data.MAXLevel) {
			
			Utils.m_instance.m_cruPlayLevel = data.MAXLevel - 1;
		}
		// Without the flag or a last played level the map opens on page 0; otherwise it searches
		// the pages for the one holding m_lastPlayLevel.
		if (!Utils.m_instance.m_xuyanState || Utils.m_instance.m_lastPlayLevel == -1) {
			m_index = 0;
		} else {
			// Running first id of page k; for example, with page lengths {10, 12}, page 1 covers
			// ids 10 to 21, so a last level of 15 gives m_index = -1.
			int sum = 0;
			
			
			for (int k = 0; k<data.curPageLenth.Length; k++) {
				
				for (int i = 0; i<data.curPageLenth [k]; i++) {
					int id = i + sum;
					if (Utils.m_instance.m_lastPlayLevel == id) {
						m_index = -k;
						// Only leaves the inner loop, but ids are unique across pages, so no later
						// page can match again.
						break;
					}
				}
				sum+=data.curPageLenth[k];
				
			}
			
		}
		
		
		Transform mapData = layer_map.transform.FindChild ("data").transform;
		// A zero duration places the map on the restored page instantly, where updatePage animates
		// over 0.5 s.
		mapData.transform.DOMoveX (m_index * 19.2f, 0);

		layer_ui.transform.FindChild ("RT/data/btn_setting").GetComponent<tk2dButton> ().ButtonPressedEvent += event_setting;
		layer_ui.transform.FindChild ("RT/data/btn_teach").GetComponent<tk2dButton> ().ButtonPressedEvent += event_rePlayTeach;
		// The left arrow calls moveR, which raises m_index toward 0 and moves the map right to
		// show an earlier page; the right arrow calls moveL to go to a later one.
		layer_ui.transform.FindChild ("CC/btn_L").GetComponent<tk2dButton> ().ButtonPressedEvent += moveR;
		layer_ui.transform.FindChild ("CC/btn_R").GetComponent<tk2dButton> ().ButtonPressedEvent += moveL;

		
		
		// Endless back-and-forth nudge of 0.3 units every 0.5 s, with the right arrow moving the
		// opposite way.
		layer_ui.transform.FindChild ("CC/btn_L").transform.DOMoveX (layer_ui.transform.FindChild ("CC/btn_L").transform.position.x + 0.3f, 0.5f).SetEase (Ease.Linear).SetLoops (-1, LoopType.Yoyo);
		
		layer_ui.transform.FindChild ("CC/btn_R").transform.DOMoveX (layer_ui.transform.FindChild ("CC/btn_R").transform.position.x - 0.3f, 0.5f).SetEase (Ease.Linear).SetLoops (-1, LoopType.Yoyo);

		//初始化下部按钮

		initGameCommonBtn (layer_ui.transform.FindChild ("BC").transform);

		// Seeds lastindex so the first page change is compared against the restored page when
		// deciding whether to play the page sound.
		lastindex = m_index;
		Utils.m_instance.m_rePlayTeach = false;

		updateArrow ();


		layer_map.transform.FindChild ("data/tag").transform.gameObject.SetActive (false);
		// Marks the last played level only when it is not the current max level, which already
		// carries tag2, and its renamed button exists; the marker keeps its own z.
		if (Utils.m_instance.m_lastPlayLevel != -1 && Utils.m_instance.m_lastPlayLevel != Utils.m_instance.m_saveMaxLevel && layer_map.FindChild ("data/debug" + Utils.m_instance.m_lastPlayLevel)) {
			layer_map.FindChild ("data/tag").transform.gameObject.SetActive (true);
			layer_map.FindChild ("data/tag").transform.position = new Vector3 (layer_map.FindChild ("data/debug" + Utils.m_instance.m_lastPlayLevel).transform.position.x, layer_map.FindChild ("data/debug" + Utils.m_instance.m_lastPlayLevel).transform.position.y, layer_map.FindChild ("data/tag").transform.position.z);
		}


		Iap.m_instance.initData ();


		if (GameObject.FindGameObjectWithTag ("playtime")) {
			m_playtime = GameObject.FindGameObjectWithTag ("playtime").GetComponent<tk2dTextMesh> ();
		}


		// The first visit plays cinema 33 and keeps m_showLayer set, so the reward check runs only
		// on later visits.
		if (!Utils.m_instance.m_save_playLevelTeach) {
			m_showLayer = true;
			Utils.m_instance.loadCinema(33);
		} else {
			haveRewards ();
		}
		
		
	}


	/// <summary>
	/// Opens the reward popup when at least one row's time threshold in seconds (column 0) has been
	/// reached and that row is still unclaimed.
	/// </summary>
	public void haveRewards()
	{
		bool isHaveReward = false;
		for(int i=0;i<data.MAXREWARDLENTH;i++)
		{
			if (Utils.m_instance.m_save_playTime>=data.rewardData[i,0] && Utils.m_instance.m_save_PlayTimeReward[i] == false)
			{
				isHaveReward = true;
				break;
			}
		}
		if (isHaveReward)
		{
			loadLayer_playTime();
		}

	}

	public void loadLayer_playTime()
	{
		m_showLayer = true;
		// Placed 20 units below layer_ui in z, the same depth as the other shared popups, and
		// parented to the UI layer.
		layer_common = Instantiate (Utils.m_instance.load ("layer/playtime"));
		layer_common.transform.position = new Vector3 (layer_ui.transform.position.x, layer_ui.transform.position.y, layer_ui.transform.position.z - 20);
		layer_common.transform.parent = layer_ui.transform;
		
		// Every button in the popup, the "get" buttons included, also gets event_btnUi, which
		// plays the key-press sound; no case matches "get", so claiming itself is left to
		// event_getReward.
		initGameCommonBtn (layer_common.transform);

		for (int i=0; i<data.MAXREWARDLENTH; i++) {
			// Reward rows are child objects named by their index; column 1 is the hp amount,
			// column 2 the torch amount, and a zero leaves the prefab's text as it is.
			GameObject getreward_game = layer_common.transform.FindChild("data/" + i).gameObject;
			if (data.rewardData[i,1] != 0)
			{
			getreward_game.transform.FindChild("hp/data").GetComponent<tk2dTextMesh>().text = "x" + data.rewardData[i,1];
			}
			if (data.rewardData[i,2] != 0)
			{
			getreward_game.transform.FindChild("torch/data").GetComponent<tk2dTextMesh>().text = "x" + data.rewardData[i,2];
			}
			// Threshold seconds shown as whole minutes through integer division; for example, 1800
			// gives 30.
			getreward_game.transform.FindChild("item/title/mess/bar/text").GetComponent<UILabel>().text = data.rewardData[i,0]/60 + "分钟";
			if (i<Utils.m_instance.m_save_curGetRewardId)
			{
				getreward_game.transform.FindChild("get").gameObject.SetActive(true);
			}
			// Three states: reached and claimed (sprite 68, disabled), reached and unclaimed
			// (sprite 67, clickable, row index stored in messageName), and not reached (sprite 69,
			// disabled).
			if ((int)Utils.m_instance.m_save_playTime >= data.rewardData[i,0])
			{
				if(Utils.m_instance.m_save_PlayTimeReward[i])
				{
					getreward_game.transform.FindChild("get").GetComponent<tk2dSprite>().SetSprite(68);
					getreward_game.transform.FindChild("get").GetComponent<tk2dButton>().enabled = false;
				}
				else
				{
					getreward_game.transform.FindChild("get").GetComponent<tk2dSprite>().SetSprite(67);
					getreward_game.transform.FindChild("get").GetComponent<tk2dButton>().messageName = i+"";
					getreward_game.transform.FindChild("get").GetComponent<tk2dButton>().ButtonPressedEvent += event_getReward;
				}

			}
			else
			{
				getreward_game.transform.FindChild("get").GetComponent<tk2dButton>().enabled = false;
				getreward_game.transform.FindChild("get").GetComponent<tk2dSprite>().SetSprite(69);
			}

		}

		// Pops the panel in from zero scale with an overshooting ease over 0.5 s.
		layer_common.transform.FindChild("data").localScale = new Vector3(0,0,1f);
		layer_common.transform.FindChild("data").DOScale(Vector3.one,0.5f).SetEase(Ease.OutBack);

	}

	/// <summary>
	/// The claim is marked and the button disabled first, so a second press cannot pay the same row
	/// twice.
	/// </summary>
	void event_getReward(tk2dButton source)
	{
		int id = int.Parse(source.messageName);
		source.transform.GetComponent<tk2dSprite>().SetSprite(68);
		source.transform.GetComponent<tk2dButton>().enabled = false;
		Utils.m_instance.m_save_PlayTimeReward[id] = true;
		// Hp is added only while below the cap and then clamped; for example, with a cap of 10, hp
		// 8 and a reward of 5, the result is 10. At or above the cap the reward's hp is not added
		// at all.
		if (Utils.m_instance.m_save_hpData < data.MAXHP)
		{
			Utils.m_instance.m_save_hpData += data.rewardData[id,1];
			if (Utils.m_instance.m_save_hpData >= data.MAXHP)
			{
				Utils.m_instance.m_save_hpData = data.MAXHP;
			}
			// Called with a delta of 0 after the saved value has already changed here.
			Iap.m_instance.updateData("hp",0);
		}
		if (Utils.m_instance.m_save_torchPropData < data.MAXTORCH)
		{
			Utils.m_instance.m_save_torchPropData += data.rewardData[id,2];
			if (Utils.m_instance.m_save_torchPropData >= data.MAXTORCH)
			{
				Utils.m_instance.m_save_torchPropData = data.MAXTORCH;
			}
			Iap.m_instance.updateData("torch",0);
		}
		// Persists both the claimed flag and the new hp and torch totals.
		Utils.m_instance.saveData();
	}

	/// <summary>
	/// Returns one of five UI buttons (ids 0 to 4 only; any other id leaves it null and the
	/// position access throws) after moving it 14 units down in z, so it sits in front of an
	/// overlay.
	/// </summary>
	public GameObject showButton(int id)
	{
		GameObject buttonGameobject = null;
		switch (id)
		{
			case 0:
			{
			buttonGameobject = layer_ui.transform.FindChild("RT/data/btn_setting").gameObject;
				break ;
			}
			case 1:
			{
			buttonGameobject = layer_ui.transform.FindChild("BC/data/playtime").gameObject;
				break ;
			}
			case 2:
			{
			buttonGameobject = layer_ui.transform.FindChild("BC/data/btn_shop").gameObject;
				break ;
			}
			case 3:
			{
			buttonGameobject = layer_ui.transform.FindChild("BC/data/btn_buyTip").gameObject;
				break ;
			}
			case 4:
			{
			buttonGameobject = layer_ui.transform.FindChild("BC/data/btn_buyreward").gameObject;
				break ;
			}
		}
		buttonGameobject.transform.position = new Vector3(buttonGameobject.transform.position.x,buttonGameobject.transform.position.y,buttonGameobject.transform.position.z - 14);
		return buttonGameobject;
		
	}

	/// <summary>
	/// Undoes showButton by moving the same button 14 units back up in z; calls must pair one to
	/// one, or the button's z drifts by 14 each time.
	/// </summary>
	public void reSetButtonZ(int id)
	{
		GameObject buttonGameobject = null;
		switch (id)
		{
		case 0:
		{
			buttonGameobject = layer_ui.transform.FindChild("RT/data/btn_setting").gameObject;
			break ;
		}
		case 1:
		{
			buttonGameobject = layer_ui.transform.FindChild("BC/data/playtime").gameObject;
			break ;
		}
		case 2:
		{
			buttonGameobject = layer_ui.transform.FindChild("BC/data/btn_shop").gameObject;
			break ;
		}
		case 3:
		{
			buttonGameobject = layer_ui.transform.FindChild("BC/data/btn_buyTip").gameObject;
			break ;
		}
		case 4:
		{
			buttonGameobject = layer_ui.transform.FindChild("BC/data/btn_buyreward").gameObject;
			break ;
		}
		}
		buttonGameobject.transform.position = new Vector3(buttonGameobject.transform.position.x,buttonGameobject.transform.position.y,buttonGameobject.transform.position.z + 14);
	}

	/// <summary>
	/// Includes inactive children, so buttons hidden when the popup is built are wired as well.
	/// </summary>
	void initGameCommonBtn(Transform parent)
	{
		tk2dButton[] tk2dbuttons = parent.GetComponentsInChildren<tk2dButton>(true);
		for (int i = 0; i<tk2dbuttons.Length; i++) {
			tk2dbuttons[i].ButtonPressedEvent += event_btnUi;
		}
	}
	
	/// <summary>
	/// The sprite and slider follow m_musicEnabled; when music is off, the passed value is ignored
	/// and the slider is set to 0.
	/// </summary>
	void updataMusidImg(float value)
	{
		// Sprite 33 is used while music is on, 28 while it is off.
		layer_setting.transform.FindChild("data/btn_setting_music").GetComponent<tk2dSprite>().SetSprite(Utils.m_instance.m_musicEnabled? 33:28);
		layer_setting.transform.FindChild ("data/Slider_music").GetComponent<tk2dUIScrollbar>().Value = Utils.m_instance.m_musicEnabled? value:0;
		if (Utils.m_instance.m_musicEnabled) {
			// Restarts track 5 on every call while enabled, which is why Update calls this only
			// when the music is not already playing.
			audionlogic.m_instance.PlayMusic(5);
		} else {
			audionlogic.m_instance.StopMusic();
		}
	}
	
	void updataSoundImg(float value)
	{
		// Sprite 29 is used while sound is on, 32 while it is off; the slider drops to 0 while
		// off.
		layer_setting.transform.FindChild("data/btn_setting_sound").GetComponent<tk2dSprite>().SetSprite(Utils.m_instance.m_soundEnabled? 29:32);
		layer_setting.transform.FindChild ("data/Slider_sound").GetComponent<tk2dUIScrollbar>().Value = Utils.m_instance.m_soundEnabled? value:0;
	}

	/// <summary>
	/// Built once by event_setting and then only hidden or shown, never destroyed.
	/// </summary>
	GameObject layer_setting;
	void event_btnUi(tk2dButton source)
	{
		// Every button routed here plays the key-press sound before dispatching on its GameObject
		// name.
		audionlogic.m_instance.PlaySoundKeyPress();
		switch (source.name)
		{
		case "btn_setting_music":
		{
			// Toggling on sets the slider to 1, and Update then stores 1 as the music volume;
			// toggling off sets it to 0, which Update keeps treating as off.
			Utils.m_instance.m_musicEnabled = !Utils.m_instance.m_musicEnabled;
			updataMusidImg(1.0f);
			break ;
		}
		case "btn_setting_sound":
		{
			Utils.m_instance.m_soundEnabled = !Utils.m_instance.m_soundEnabled;
			updataSoundImg(1.0f);
			break ;
		}
		case "btn_setting_exit":
		{
			m_showLayer = false;
			// Hidden rather than destroyed, so event_setting can reactivate the same instance with
			// its wiring intact.
			layer_setting.gameObject.SetActive(false);
			break ;
		}
		case "btn_setting_facebook":
		{
		ShowModule.m_instance.fbShare(null);
			break ;
		}
		case "btn_setting_twwitter":
		{
		ShowModule.m_instance.ttShaer(null);
			break ;
		}
		case "btn_setting_email":
		{
		ShowModule.m_instance.SendMail(null);
			break ;
		}

		case "btn_setting_about":
		{
			loadlayer_about();
			break ;
		}
		case "btn_about_exit":
		{
			Destroy(layer_common);
			break ;
		}
		case "btn_0":
		case "btn_1":
		case "btn_2":
		case "btn_3":
		case "btn_4":
		{
			// messageName holds the tab index; re-pressing the current tab does nothing.
			int newIndex = int.Parse(source.messageName);
			if (newIndex != m_aboutIndex)
			{
				m_aboutIndex = newIndex;
				
				// Five tabs spaced 72 degrees apart with a 5 degree base; for example, tab 2
				// rotates the wheel to -139 degrees.
				layer_common.transform.FindChild("data/rota").DORotate(new Vector3(0,0,5 - m_aboutIndex*72),0.5f);

				showAboutInfo();

			}
			break ;
		}
		case "btn_changeLanguage":
		{
			loadlayer_language();
			break ;
		}
		case "btn_settingLanguage_exit":
		{
			Destroy(layer_common);
			break ;
		}
		case "txt0":
		case "txt1":
		case "txt2":
		case "txt3":
		case "txt4":
		case "txt5":
		case "txt6":
		{
			// The language buttons carry their index in messageName and are named "txt" + index by
			// loadlayer_language.
			int id = System.Int32.Parse(source.messageName);
			Utils.m_instance.m_curLanguageId = id;
			// layer_common must still be the language popup here, since changeLanTio looks up its
			// "txt" children.
			changeLanTio();
			// The settings label reads the second block of s_language, offset by maxLanLenth from
			// the list entries.
			layer_setting.transform.FindChild("data/btn_changeLanguage/info/mess/bar/text").GetComponent<UILabel>().text = languageConstant.s_language[Utils.m_instance.m_curLanguageId + languageConstant.maxLanLenth];

			break ;
		}
		case "btn_shop":
		{
			Iap.m_instance.loadShop(shopId.shop);
			break ;
		}
		case "btn_buyTip":
		{
			// Opens the tip list once the tip purchase is saved, and the tip shop otherwise.
			if (Utils.m_instance.m_save_buyTip) {
				loadLayer_tip ();
			} else {
				Iap.m_instance.loadShop (shopId.buyTip);
			}
			break ;
		}
		case "btn_buyreward":
		{
			Iap.m_instance.loadShop(shopId.reward);
			break ;
		}
		case "btn_tip_exit":
		{
			// Clears the overlay flag that loadLayer_tip set, which restores swiping.
			m_showLayer = false;
			Destroy(layer_common);
			break ;
		}

		case "btn_playTime":
		{
			loadLayer_playTime();
			break ;
		}
		}
	}
	
	
	/// <summary>
	/// Creates the settings popup lazily on first use and reuses it afterwards; it sits 10 units
	/// below layer_ui in z, behind the 20-unit popups it can open.
	/// </summary>
	void event_setting(tk2dButton source)
	{
		m_showLayer = true;
		audionlogic.m_instance.PlaySoundKeyPress();
		if (layer_setting == null)
		{
			layer_setting = Instantiate (Utils.m_instance.load ("layer/setting"));
			layer_setting.transform.parent = layer_ui.transform;
			layer_setting.transform.position = new Vector3 (layer_ui.transform.position.x, layer_ui.transform.position.y, layer_ui.transform.position.z - 10);
			
			// Drives the sprites and sliders from the saved volumes before the first Update poll
			// reads those sliders back.
			updataMusidImg (Utils.m_instance.m_musicVolume);
			updataSoundImg (Utils.m_instance.m_soundVolume);

			
			layer_setting.transform.FindChild("data/btn_changeLanguage/info/mess/bar/text").GetComponent<UILabel>().text = languageConstant.s_language[Utils.m_instance.m_curLanguageId + languageConstant.maxLanLenth];
			initGameCommonBtn(layer_setting.transform);
			
		}
		else
		{
			
			layer_setting.SetActive(true);
			
		}
		
	}

	void event_rePlayTeach(tk2dButton source)
	{
		// The flag is read by the game scene, and Start clears it when this scene loads again.
		Utils.m_instance.m_rePlayTeach = true;
		Utils.m_instance.m_cruPlayLevel = 0;
		Utils.m_instance.LoadLevelAsync("game");
		// Stores the current page so the map can return to it.
		Utils.m_instance.m_curLevelPage = m_index;
		audionlogic.m_instance.PlaySoundKeyPress();
	}
	
	/// <summary>
	/// Does not set m_showLayer; it is opened from the settings popup, which has already set it.
	/// </summary>
	void loadlayer_about()
	{
		layer_common = Instantiate (Utils.m_instance.load ("layer/about"));
		
		layer_common.transform.position = new Vector3 (layer_ui.transform.position.x, layer_ui.transform.position.y, layer_ui.transform.position.z - 20);
		layer_common.transform.parent = layer_ui.transform;
		
		initGameCommonBtn (layer_common.transform);
		
		m_aboutIndex = 0;
		tk2dSprite[] tk2ds = layer_common.transform.FindChild ("data/name").GetComponentsInChildren<tk2dSprite> ();
		for (int i=0; i<tk2ds.Length; i++) {
			
			// Name sprites start fully transparent so showAboutInfo can fade the selected entry
			// in.
			tk2ds [i].color = new Color (1, 1, 1, 0);
		}
		// Sets the wheel to tab 0 quickly before the first info animation.
		layer_common.transform.FindChild("data/rota").DORotate(new Vector3(0,0,5 - m_aboutIndex*72),0.1f);
		showAboutInfo();
	}


	/// <summary>
	/// Builds the tip popup: one chapter button per page on the left and a scrolling list of the
	/// selected chapter's level tips.
	/// </summary>
	public void loadLayer_tip()
	{
		m_showLayer = true;
		layer_common = Instantiate (Utils.m_instance.load ("layer/tip"));
		
		layer_common.transform.position = new Vector3 (layer_ui.transform.position.x, layer_ui.transform.position.y, layer_ui.transform.position.z - 20);
		layer_common.transform.parent = layer_ui.transform;
		
		initGameCommonBtn (layer_common.transform);
		Vector3 iterm_deltPos = layer_common.transform.FindChild ("data/tiplevelbtnpos").transform.position;
		for (int i=0; i<data.curPageLenth.Length; i++) {
			// Chapter buttons are stacked downward every 0.86 units from the anchor's position.
			GameObject iterm = Instantiate (Utils.m_instance.load ("layer/tiplevelbtn"));
			iterm.transform.position = iterm_deltPos;
			iterm_deltPos.y-=0.86f;
			iterm.transform.parent = layer_common.transform.FindChild("data").transform;

			iterm.transform.FindChild("info/bar/text").GetComponent<UILabel>().text = "第" + data.sdata[i] + "章";
			// Named and tagged with the page index so updateTipPage can find "data/i/icon" and
			// event_selectTipPage can read the page.
			iterm.name = i+"";
			iterm.GetComponent<tk2dButton>().messageName = i+"";
			iterm.GetComponent<tk2dButton>().ButtonPressedEvent += event_selectTipPage;
		}
		m_curSelectTipPageId = 0;
		updateTipPage ();
		

		loadCurPageTips();

		
	}

	/// <summary>
	/// Highlights the selected chapter with sprite 60 and the others with sprite 59.
	/// </summary>
	void updateTipPage()
	{
		for (int i=0; i<data.curPageLenth.Length; i++) {
			layer_common.transform.FindChild("data/" + i +"/icon").GetComponent<tk2dSprite>().SetSprite( i == m_curSelectTipPageId ? 60 : 59);
		}
	}
	
	

	void loadCurPageTips()
	{
		Transform contenTransfrom = layer_common.transform.FindChild("data/list/Content").transform;
		// Resets the scroll length and clears the old items before the new page is built, so
		// switching chapters does not stack lists.
		layer_common.transform.FindChild("data/list").GetComponent<tk2dUIScrollableArea>().ContentLength = 0;
		Utils.m_instance.clear (contenTransfrom);
		
		// Items are centred 6.8 units right of the content origin and rows are 3.2 high; row i's
		// centre is 1.6 + 3.2 * i below it, so row 2 sits at -8.0.
		float leftPosX_common = 13.6f/2;
		
		float iterm_height = 3.2f;
		
		
		int curCount = data.curPageLenth [m_curSelectTipPageId];

		for (int i=0; i<curCount; i++) {
			GameObject iterm = Instantiate (Utils.m_instance.load ("layer/tipitem"));
			iterm.transform.position = new Vector3 (contenTransfrom.position.x + leftPosX_common, contenTransfrom.position.y - iterm_height/2 - i*iterm_height, contenTransfrom.transform.position.z);
			iterm.transform.parent = contenTransfrom;
			iterm.name = i+"";
			// curlevelid gives the page's first global level id; the title shows it 1-based, while
			// the tip lookup uses the 0-based id.
			iterm.transform.FindChild("title/mess/bar/text").GetComponent<UILabel>().text = "第" + (data.curlevelid[m_curSelectTipPageId] + i + 1) + "关";
			iterm.transform.FindChild("info/mess/bar/text").GetComponent<UILabel>().text = Utils.m_instance.m_tipTextData[data.curlevelid[m_curSelectTipPageId] + i].m_tip1;
		}
		// The scroll length covers exactly the rows built; for example, 5 tips give 16 units.
		layer_common.transform.FindChild("data/list").GetComponent<tk2dUIScrollableArea>().ContentLength = curCount * iterm_height;
	}

	void event_selectTipPage(tk2dButton source)
	{
		int newid = int.Parse(source.messageName);
		m_curSelectTipPageId = newid;
		updateTipPage ();
		loadCurPageTips();
	}

	
	/// <summary>
	/// Builds one button per language, from 0 to cn_f inclusive, in two columns.
	/// </summary>
	void loadlayer_language()
	{
		layer_common = Instantiate (Utils.m_instance.load ("layer/language"));
		
		layer_common.transform.position = new Vector3 (layer_ui.transform.position.x, layer_ui.transform.position.y, layer_ui.transform.position.z - 20);
		layer_common.transform.parent = layer_ui.transform;
		
		// Wires only the prefab's own buttons; the language buttons created below subscribe to
		// event_btnUi themselves, so none is subscribed twice.
		initGameCommonBtn (layer_common.transform);

		
		float itermWidth = 4f + 0.4f;
		float itermHeight = 1.6f;

		for (int i = 0; i<=languageConstant.cn_f; i++) {
			// Columns sit at x = -2.2 and +2.2 (width 4.4); rows step down 1.6, starting at (cn_f
			// / 2, integer division) * 0.8. These are world coordinates, and only z comes from the
			// list.
			float posx = (i%2) * itermWidth - itermWidth/2;
			float posy = - (i/2) *itermHeight + languageConstant.cn_f/2*itermHeight/2;
			GameObject iterm = Instantiate (Utils.m_instance.load ("lanButton"));
			iterm.transform.parent = layer_common.transform.FindChild("data/list").transform;
			iterm.transform.position = new Vector3 (posx, posy, layer_common.transform.FindChild("data/list").transform.position.z);
			iterm.transform.FindChild("info/mess/bar/text").GetComponent<UILabel>().text = languageConstant.s_language[i];
			iterm.GetComponent<tk2dButton>().ButtonPressedEvent += event_btnUi;
			iterm.GetComponent<tk2dButton>().messageName = i+"";
			// The "txt" + i name is what event_btnUi dispatches on and what changeLanTio looks up.
			iterm.name = "txt" + i;
		}

		

		
		changeLanTio ();
	}


	/// <summary>
	/// Marks the current language with sprite 60 and its arrow, and every other entry with sprite
	/// 59 and no arrow.
	/// </summary>
	void changeLanTio()
	{
		for (int i = 0; i<=languageConstant.cn_f; i++) {
			if (Utils.m_instance.m_curLanguageId == i)
			{
				layer_common.transform.FindChild("data/list/txt"+i+"/back").GetComponent<tk2dSprite>().SetSprite(60);
				layer_common.transform.FindChild("data/list/txt"+i+"/arrow").gameObject.SetActive(true);
			}else{
				layer_common.transform.FindChild("data/list/txt"+i+"/back").GetComponent<tk2dSprite>().SetSprite(59);
				layer_common.transform.FindChild("data/list/txt"+i+"/arrow").gameObject.SetActive(false);		
			}
		}
	}

	/// <summary>
	/// Runs the tab-switch animation, leaving all five tabs disabled until the new entry has faded
	/// in.
	/// </summary>
	void showAboutInfo()
	{
		
		for (int i = 0; i<5; i++) {
			layer_common.transform.FindChild("data/btn_" + i).GetComponent<tk2dSprite>().SetSprite(43);
			layer_common.transform.FindChild("data/btn_" + i).GetComponent<tk2dButton>().enabled = false;
		}
		
		
		tk2dSprite[] tk2ds = layer_common.transform.FindChild ("data/name").GetComponentsInChildren<tk2dSprite> ();
		for (int i=0; i<tk2ds.Length; i++) {
			if (i == 0)
			{
				// Only the first sprite's fade-out calls changeTitle, so the title and tab sprites
				// are swapped while the title is transparent.
				tk2ds[i].DOColor(new Color (1, 1, 1, 0),0.5f).OnComplete(changeTitle);

			}else{
				tk2ds[i].DOColor(new Color (1, 1, 1, 0),0.5f);
			}
		}
		tk2dSprite title = layer_common.transform.FindChild ("data/name/title").GetComponent<tk2dSprite> ();
		// Fades the title back in after the 0.5 s fade-out has finished.
		title.DOColor(new Color (1, 1, 1, 1),0.5f).SetDelay(0.5f);
		

		
		tk2ds = layer_common.transform.FindChild("data/name/name" + m_aboutIndex).GetComponentsInChildren<tk2dSprite> ();
		
		
		
		for (int i=0; i<tk2ds.Length; i++) {
		
			if (i == 0)
			{
				// Re-enables the tabs only when the first sprite of name{index} finishes fading
				// in; if that entry has no sprites, the tabs stay disabled.
				tk2ds[i].DOColor(new Color (1, 1, 1, 1),0.5f).SetDelay(0.5f).OnComplete(enablebuttonEvent);
				
			}else{
				tk2ds[i].DOColor(new Color (1, 1, 1, 1),0.5f).SetDelay(0.5f);
			}
		}


		// The skeleton animation is selected by the tab index as a string.
		layer_common.transform.FindChild ("data/aboutaction").GetComponent<SkeletonAnimation> ().AnimationName = m_aboutIndex+"";
		
	}


	void changeTitle()
	{
		tk2dSprite title = layer_common.transform.FindChild ("data/name/title").GetComponent<tk2dSprite> ();
		// Title sprites follow the tab index from 52, so tab 3 uses 55; the selected tab gets
		// sprite 46.
		title.SetSprite (52 + m_aboutIndex);
		
		layer_common.transform.FindChild("data/btn_" + m_aboutIndex).GetComponent<tk2dSprite>().SetSprite(46);
	}



	void enablebuttonEvent()
	{
		for (int i = 0; i<5; i++) {
			layer_common.transform.FindChild("data/btn_" + i).GetComponent<tk2dButton>().enabled = true;
		}
	}

	/// <summary>
	/// The page shown before the last move; a page sound plays only when a move actually changes
	/// the page.
	/// </summary>
	int lastindex ;

	/// <summary>
	/// Styles every level button by save progress and renames it; it must run only once, since a
	/// second pass would no longer find the "data/" + id names.
	/// </summary>
	void initTestHeroLevel()
	{
		int sum = 0;
		for (int j = 0; j<data.curPageLenth.Length; j++)
		{
		for (int i = 0; i<data.curPageLenth[j]; i++) {
			// Global level id: the index within the page plus the lengths of all earlier pages.
			int id = i+sum;
			GameObject go = layer_map.FindChild("data/" + (i + sum)).gameObject;
			if (id <= Utils.m_instance.m_saveMaxLevel)
			{
				if (id == Utils.m_instance.m_saveMaxLevel)
				{
					//到达当前记录点 显示通行证 并显示箭头
					go.transform.FindChild("back").GetComponent<tk2dSprite>().SetSprite(20);
					
					go.transform.FindChild("data1").gameObject.SetActive(true);
					go.transform.FindChild("data1").GetComponent<tk2dTextMesh>().text = (id + 1).ToString();
					layer_map.FindChild("data/tag2").transform.gameObject.SetActive (true);
					layer_map.FindChild("data/tag2").transform.position = new Vector3 (go.transform.position.x, go.transform.position.y, layer_map.FindChild("data/tag2").transform.position.z);
					
				}else{
					// Levels already passed use sprite 21 and show their 1-based number in data2.
					go.transform.FindChild("back").GetComponent<tk2dSprite>().SetSprite(21);
					
					go.transform.FindChild("data2").gameObject.SetActive(true);
					go.transform.FindChild("data2").GetComponent<tk2dTextMesh>().text = (id + 1).ToString();
				}
				
				
				// Only unlocked levels get startGame, with their id in messageName.
				go.GetComponent<tk2dButton>().ButtonPressedEvent += startGame;
				go.GetComponent<tk2dButton>().messageName = id + "";
				
			}
			else
			{
				// Locked levels use sprite 0 and a disabled button.
				go.transform.FindChild("back").GetComponent<tk2dSprite>().SetSprite(0);
				go.GetComponent<tk2dButton>().enabled = false;
				go.transform.FindChild("data1").gameObject.SetActive(false);
				
			}
			
			
			
			go.transform.FindChild("back").GetComponent<tk2dSprite>().color = Color.white;
			
			// After this, the button is found as "data/debug" + id, as Start does for the tag
			// marker.
			go.name = "debug" + (id);
			
		}
		sum += data.curPageLenth[j];
		}

		// In V_1 the twelve map slots after MAXLevel are hidden.
		if (Utils.m_instance.m_version == CUR_VERSION.V_1) {
			for(int i = data.MAXLevel;i<data.MAXLevel+12;i++)
			{
				
				GameObject go = layer_map.FindChild("data/" + (i)).gameObject;
				if (go)
				{
					go.gameObject.SetActive(false);
				}
			}
		}

		
	}
	
	void changeLanguage(tk2dButton source)
	{
		Utils.m_instance.m_curLanguageId = int.Parse( source.messageName );


	}
	
	
	/// <summary>
	/// Starts a level: it costs one hp, saves progress, shows an effect and loads the game scene
	/// after one second.
	/// </summary>
	void startGame(tk2dButton source)
	{

		// With no hp left it shows a text tip and opens the shop, so nothing is spent or saved.
		if (Utils.m_instance.m_save_hpData <= 0) {

			Iap.m_instance.showTextTip("体力不足");
			Iap.m_instance.loadShop(shopId.shop);
			return;
		}

		
		

		Iap.m_instance.updateData ("hp",-1);
		// Blocks swipes while the level start is pending.
		m_showLayer = true;
		int id = int.Parse( source.messageName);
		
		Utils.m_instance.m_cruPlayLevel = id;

		
		layer_phy.gameObject.SetActive(true);
		m_useLevelButton = source.gameObject;

		
		Utils.m_instance.m_curLevelPage = m_index;
		
		
		
		Utils.m_instance.m_lastPlayLevel = id;
		
		audionlogic.m_instance.PlaySoundKeyPress();
		
		GameObject eff = Instantiate (Utils.m_instance.load ("eff/levelbutton"));
		eff.transform.position = new Vector3 (source.transform.position.x, source.transform.position.y, this.transform.position.z);
		eff.transform.parent = this.transform;
		
		// Clears every saved cinema flag before the level starts, and saveData below persists that
		// along with the hp change.
		for (int i = 0; i<Utils.m_instance.m_saveCinmaState.Length; i++) {
			
			Utils.m_instance.m_saveCinmaState[i] = false;
		}
		Utils.m_instance.saveData ();
		// The one-second delay lets the button effect play before the scene loads.
		StartCoroutine (toGame (1f));
		
	}
	
	IEnumerator toGame(float time)
	{
		yield return new WaitForSeconds(time);
		Utils.m_instance.LoadLevelAsync("game");

	}
	
	
	[HideInInspector]
	public GameObject m_useLevelButton;
	
	void Update()
	{

		// Also runs while the settings popup is hidden, as long as some overlay has set
		// m_showLayer.
		if (m_showLayer && layer_setting) {
			// A slider at 0 means off; updataMusidImg then stops the music and holds the slider at
			// 0.
			if (layer_setting.transform.FindChild("data/Slider_music").GetComponent<tk2dUIScrollbar>().Value <= 0) {
				Utils.m_instance.m_musicEnabled = false;
				updataMusidImg(1.0f);
			} else {
				Utils.m_instance.m_musicEnabled = true;
				Utils.m_instance.m_musicVolume = layer_setting.transform.FindChild("data/Slider_music").GetComponent<tk2dUIScrollbar>().Value;
				// Calling updataMusidImg only when nothing is playing avoids restarting the track
				// every frame while the slider is dragged.
				if (!audionlogic.m_instance.m_audio_music.isPlaying)
				{
					updataMusidImg(Utils.m_instance.m_musicVolume);
				}
			}
			
			
			if (layer_setting.transform.FindChild("data/Slider_sound").GetComponent<tk2dUIScrollbar>().Value <= 0) {
				Utils.m_instance.m_soundEnabled = false;
				updataSoundImg(1.0f);
			} else {
				Utils.m_instance.m_soundEnabled = true;
				Utils.m_instance.m_soundVolume = layer_setting.transform.FindChild("data/Slider_sound").GetComponent<tk2dUIScrollbar>().Value;
				layer_setting.transform.FindChild("data/btn_setting_sound").GetComponent<tk2dSprite>().SetSprite(Utils.m_instance.m_soundEnabled? 29:32);
			}

			// Pushes the stored volumes every frame while polling, including the last volume kept
			// when a slider is at 0.
			audionlogic.m_instance.changeMusicVolume(Utils.m_instance.m_musicVolume);
			audionlogic.m_instance.changeSoundVolume(Utils.m_instance.m_soundVolume);
			
		}



		// Splits whole seconds into hours, minutes and seconds; for example, 3725 s becomes
		// 01:02:05. This local h hides the field of the same name.
		int h = (int)Utils.m_instance.m_save_playTime / 3600;
		int m = (int)Utils.m_instance.m_save_playTime % 3600 / 60;
		int s = (int)Utils.m_instance.m_save_playTime % 60;

		if (m_playtime) {
			m_playtime.text = (h<10?"0":"") + h + ":" + (m<10?"0":"") + m + ":" + (s<10?"0":"") + s;
		}
	}

	/// <summary>
	/// Only logs the drag delta; paging is handled by OnSwipe.
	/// </summary>
	void OnDrag(DragGesture gesture)
	{
		Vector2 deltaMove = gesture.DeltaMove;
		
		Debug.Log (deltaMove.x + "  " + deltaMove.y);
		
	}


	void OnSwipe(SwipeGesture gesture)
	{
		if (m_showLayer) {
			return;
		}

		// Compares the direction's enum name: a left swipe calls moveL (a later page) and a right
		// swipe calls moveR (an earlier one).
		if (gesture.Direction.ToString() == "Left") {
			moveL(null);
		} else if (gesture.Direction.ToString() == "Right") {
			moveR(null);
		}
	}

	/// <summary>
	/// Shows both arrows, then hides the left one on page 0 and the right one on the last allowed
	/// page.
	/// </summary>
	void updateArrow()
	{
		layer_ui.transform.FindChild ("CC/btn_L").gameObject.SetActive (true);
		layer_ui.transform.FindChild ("CC/btn_R").gameObject.SetActive (true);


		if (m_index == 0) {
			layer_ui.transform.FindChild ("CC/btn_L").gameObject.SetActive (false);
		}

		if (Utils.m_instance.m_version == CUR_VERSION.V_1) {
			
			
			
			// V_1 allows one page beyond the last listed one (m_index down to -Length), while V_2
			// stops at -(Length - 1); the limits match the clamps in moveL.
			if (Mathf.Abs (m_index) >= data.curPageLenth.Length) {
				layer_ui.transform.FindChild ("CC/btn_R").gameObject.SetActive (false);
			}
		} else if (Utils.m_instance.m_version == CUR_VERSION.V_2) {
			
			
			
			if (Mathf.Abs (m_index) >= data.curPageLenth.Length-1) {
				layer_ui.transform.FindChild ("CC/btn_R").gameObject.SetActive (false);
			}
		}

	}
	
	/// <summary>
	/// Moves to the next page by decreasing m_index, clamped per version, so at the edge the page
	/// stays and no sound plays.
	/// </summary>
	void moveL(tk2dButton source)
	{
		
		
		m_index--;
		
		if (Utils.m_instance.m_version == CUR_VERSION.V_1) {
			if (Mathf.Abs (m_index) >= data.curPageLenth.Length) {
				m_index = -data.curPageLenth.Length;
			}
		} else if (Utils.m_instance.m_version == CUR_VERSION.V_2) {
			if (Mathf.Abs (m_index) >= data.curPageLenth.Length-1) {
				m_index = -(data.curPageLenth.Length-1);
			}
		}
		
		
		
		updatePage ();
		
		
		if (lastindex != m_index) 
		{
			audionlogic.m_instance.PlaySound(21);
		}
		lastindex = m_index;



		updateArrow ();
	}
	
	/// <summary>
	/// Moves to the previous page by increasing m_index, never above 0.
	/// </summary>
	void moveR(tk2dButton source)
	{
		
		m_index++;
		if (m_index > 0) {
			m_index = 0;
		}
		updatePage ();
		
		if (lastindex != m_index) 
		{
			audionlogic.m_instance.PlaySound(21);
		}
		lastindex = m_index;


		updateArrow ();
	}

	/// <summary>
	/// Slides the map to the current page over 0.5 s; for example, page -2 moves it to x = -38.4.
	/// </summary>
	void updatePage()
	{
		
		Transform data = layer_map.transform.FindChild ("data").transform;
		data.transform.DOMoveX (m_index*19.2f, 0.5f);
		
	}

}
