/*
 * Plays a scripted cinema as a list of frames read from a JSON resource, each frame an event id
 * with a key id and a text id. initCinema loads the frames and runs the first one. Each later
 * frame runs when cinemaLogic() is called again: from a tap on an open dialog, the 11-second
 * dialog timer in Update, a cinemaContinue coroutine, a tween or animation callback, or an outside
 * call to endWaitKey or showSecondWorldEvent. m_waitKey and m_anyKey block taps, and a game-teach
 * mode sends taps to a separate step counter. endCinema saves the cinema as played, restores time
 * scale and UI, and destroys this object.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using LitJson;
 
using Object = UnityEngine.Object;

public class cinemaScene : MonoBehaviour {

	/// <summary>
	/// One cinema frame: m_eventid selects the case in cinemaLogic(int), m_textid is a dialog text
	/// id and m_keyid a button tip index, each -1 for none; EVENT_TIME_PAUSE uses m_keyid as a
	/// delay in seconds instead.
	/// </summary>
	public struct cinemadata{
		public int m_eventid;
		public int	m_keyid;
		public int	m_textid;
	}

	/// <summary>
	/// Assigned in Start, so it is null until an instance has started.
	/// </summary>
	public static cinemaScene m_instance = null;

	/// <summary>
	/// m_curFrame indexes m_cinemeData; frames run only while it stays below m_cinemaFrameCount.
	/// </summary>
	int m_cinemaFrameCount = 0;
	int m_curFrame = 0;

	public int 	m_curcinemaId = 0;
	int 	eventType;
	/// <summary>
	/// Set true only through startDialog; it gates both tap advancing and the auto-advance timer in
	/// Update.
	/// </summary>
	bool	m_showDialog = false;
	char[]	m_dialogStart;
	string	m_dialogText;


	public GameObject layer_dialog;

	int m_dialogCurLenth = 0;
	int m_dialogMaxLenth = 0;

	bool m_show = false;

	/// <summary>
	/// Either flag makes event_OnTap drop taps; m_waitKey is set by WAIT, HH and teach steps and
	/// cleared by endWaitKey, teachOpenActionEnd and endCinema.
	/// </summary>
	public bool m_waitKey = false;
	public bool m_anyKey = false;

	public TypewriterEffect eff;
	public tk2dButton button_tap;

	/// <summary>
	/// Set by startDialog; the next cinemaLogic() call passes it to level.reSetButtonZ and puts it
	/// back to -1.
	/// </summary>
	public int buttonTip = -1;

    /// <summary>
    /// While true, taps step updateGameTeach instead of dialog frames, with teachState counting
    /// steps 0 to 6.
    /// </summary>
    private bool showGameTeach = false;

	/// <summary>
	/// Set to 0 by ENABLE_OTHERHERO and to each hand animation event's number in HandleEvent.
	/// </summary>
	[HideInInspector]
	public int m_state = -1;

	private int teachState = 0;

	public cinemadata[] m_cinemeData;
	float	m_showDelayTime = 0;

	bool m_putTower = false;

	private const int kFirstBitMask = 128;
	private const int kSecondBitMask = 64;
	private const int kThirdBitMask = 32;
	private const int kFourthBitMask = 16;
	private const int kFifthBitMask = 8;

	void Start () {
		cinemaScene.m_instance = this;

		// Taps on button_tap go to event_OnTap, which decides whether they advance a frame, a
		// teach step, or nothing.
		this.button_tap.ButtonPressedEvent += this.event_OnTap;

	}
	
	int off = 0;

	float m_offsetTime = 0;
	float delaytime = 0;

	bool bOpenBox = false;

	void Update () {

		if(m_showDialog){

			// The tap button, hidden by startDialog, comes back once the typewriter has printed
			// the whole text.
			if(eff.isFinish()){
				if(!button_tap.gameObject.activeSelf){
					button_tap.gameObject.SetActive(true);
				}
			}

			// A dialog left open for the 11 seconds set in startDialog advances without a tap;
			// Time.deltaTime is scaled, so Time.timeScale stretches this wait.
			delaytime -= Time.deltaTime;
			if(delaytime <= 0){
				cinemaLogic();
			}
			
		}

	}

	/// <summary>
	/// Called from outside to release a WAIT or HH frame: clears the block and runs the next frame
	/// directly.
	/// </summary>
	public void endWaitKey(){
		m_waitKey = false;
		cinemaLogic();
	}


	/// <summary>
	/// Checks run in order: a wait flag drops the tap, teach mode consumes it, and only an open
	/// dialog lets it advance, so taps during other events do nothing.
	/// </summary>
	void event_OnTap(tk2dButton gesture){
		if(m_waitKey){
			return;
		}
		if(m_anyKey){
			return;
		}

        if (showGameTeach) {
            updateGameTeach();
            return;
        }

        if (m_showDialog) {
            cinemaLogic();
        }

	}

	
	/// <summary>
	/// Either part is skipped with -1. The typewriter offset is reset to 0 so new text prints from
	/// its start.
	/// </summary>
	void startDialog(int keyid, int curtext){
		if(curtext != -1){
			eff.mCurrentOffset = 0;
			layer_dialog.GetComponentInChildren<UILabel>().text = getCinemaText(curtext);
			button_tap.gameObject.SetActive(false);
			showDialog(true);
		}

		if(keyid != -1){
			if(level.m_instance != null){
				buttonTip = keyid;
				level.m_instance.showButton(buttonTip);
			}
		}

		// Restarts the countdown even when no text was shown, though Update only counts down while
		// a dialog is open.
		delaytime = 11;
	}

	void showDialog(bool visible){
		m_showDialog = visible;
		if(layer_dialog != null){
			layer_dialog.SetActive(visible);
		}
	}

	string getCinemaText(int textId){
		return Utils.m_instance.getCinemaText(textId);
	}

	/// <summary>
	/// Reads the TextAsset at cinemaData/cinema&lt;id&gt;, for example cinemaData/cinema7, as a
	/// JSON array whose items hold eventid, keyid and textid. m_cinemaState stays true until
	/// endCinema clears it.
	/// </summary>
	void loadCinema(int cinemaId){

		Utils.m_instance.m_cinemaState = true;

		TextAsset textAsset = (TextAsset)Resources.Load("cinemaData/cinema" + cinemaId);
		string szJson = textAsset.text;
		JSONNode data = JSON.Parse(szJson);
		this.m_cinemaFrameCount = data.Count;
		this.m_cinemeData = new cinemadata[data.Count];
		for (int i = 0; i < data.Count; i++)   
		{  
			m_cinemeData[i].m_eventid = data[i]["eventid"].AsInt;
			m_cinemeData[i].m_keyid = data[i]["keyid"].AsInt;
			m_cinemeData[i].m_textid = data[i]["textid"].AsInt;
		}  
	}

	/// <summary>
	/// Counters are reset before loading so the cinema starts at frame 0, and that frame runs at
	/// once.
	/// </summary>
	public void initCinema(int cinemaId){

		m_curcinemaId = cinemaId;

		m_cinemaFrameCount = 0;
		m_curFrame = 0;

		showDialog(false);
		loadCinema(cinemaId);
		cinemaLogic();
		
		// For cinema ids 32 and 33 the local colorback sprite fades from transparent to 35% alpha
		// over 0.8 s.
		if(cinemaId == 32 || cinemaId == 33){
			transform.FindChild("data/colorback").GetComponent<tk2dSprite>().color = new Color(1,1,1,0);
			transform.FindChild("data/colorback").gameObject.SetActive(true);
			transform.FindChild("data/colorback").GetComponent<tk2dSprite>().DOColor(new Color(1,1,1,0.35f),0.8f);
		}
	}

    /// <summary>
    /// Each call performs step teachState, then increments it. Steps 0, 2 and 4 open a layer whose
    /// open tween clears m_waitKey; steps 1, 3 and 5 close one, and the close callback calls this
    /// again, so one tap closes a layer and opens the next. From GameTeach: 0 opens teach_hp; tap,
    /// 1 closes, 2 opens teach_torch; tap, 3, 4 opens teach_torch2; tap, 5, 6 ends the cinema,
    /// three taps in all.
    /// </summary>
    private void updateGameTeach() {
		// After step 6 this stays set until endCinema clears it.
		m_waitKey = true;

        switch (this.teachState)
        {
            case 0:                                                             //头
                // Moves the hp element 20 units nearer in z while its layer is shown; step 1 moves
                // it back by the same 20.
                Transform hp = game.m_instance.layer_ui.transform.FindChild("TR/data/hp").transform;
                hp.transform.position = new Vector3(hp.transform.position.x, hp.transform.position.y, hp.position.z - 20);
                showTeachLayer("teach_hp", true);
                break;
            case 1:
                showTeachLayer("teach_hp", false);

                Transform hp2 = game.m_instance.layer_ui.transform.FindChild("TR/data/hp").transform;
                hp2.transform.position = new Vector3(hp2.transform.position.x, hp2.transform.position.y, hp2.position.z + 20);
                break;
            case 2:                                                             //火把2
                // Same z shift for the torch button, undone in step 3.
                Transform torch = game.m_instance.layer_ui.transform.FindChild("TR/data/btn_usetorch").transform;
                torch.transform.position = new Vector3(torch.transform.position.x, torch.transform.position.y, torch.position.z - 20);
                showTeachLayer("teach_torch", true);
                break;
            case 3:
                showTeachLayer("teach_torch", false);
                
                Transform torch2 = game.m_instance.layer_ui.transform.FindChild("TR/data/btn_usetorch").transform;
                torch2.transform.position = new Vector3(torch2.transform.position.x, torch2.transform.position.y, torch2.position.z + 20);
                break;
            case 4:
                showTeachLayer("teach_torch2", true);
                break;
            case 5:
                showTeachLayer("teach_torch2", false);
                break;
            case 6:
                // The colorback fades out over 0.5 s before the cinema ends, while hand markers on
                // unlit teach objects are hidden again.
                transform.FindChild("data/colorback").GetComponent<tk2dSprite>().DOColor(new Color(1, 1, 1, 0), 0.5f).OnComplete(this.endCinema);

				GameObject[] teachObjects = GameObject.FindGameObjectsWithTag("teach");
				for(int i = 0; i < teachObjects.Length; i++){
					if(teachObjects[i].GetComponentInChildren<hjlogic>() && !teachObjects[i].GetComponentInChildren<hjlogic>().islit){
						teachObjects[i].transform.FindChild("hand").gameObject.SetActive(false);
					}
				}

                break;
        }
		
        this.teachState++;
    }


	/// <summary>
	/// Most recently opened teach layer, used by teachOpenActionEnd; closing finds a layer by name
	/// under layer_dialog instead.
	/// </summary>
	GameObject mTeach;
    /// <summary>
    /// Opening instantiates layer/&lt;name&gt; under layer_dialog, named so closing can find it,
    /// with its action child hidden and Y scale 0, then grows it to full height in 0.8 s; closing
    /// shrinks it to zero in 0.8 s.
    /// </summary>
    void showTeachLayer(string name, bool show) {
        if (show) {
			mTeach = Instantiate(Resources.Load("layer/" + name)) as GameObject;
            mTeach.transform.parent = layer_dialog.transform;
			mTeach.transform.position = layer_dialog.transform.position;
			mTeach.name = name;
			mTeach.transform.FindChild("action").gameObject.SetActive(false);
			mTeach.transform.localScale = new Vector3(1, 0, 1);
            mTeach.transform.DOScaleY (1, 0.8f).OnComplete(this.teachOpenActionEnd);
        } else {
            GameObject curTeach = layer_dialog.transform.FindChild(name).gameObject;
            curTeach.transform.DOScaleY(0, 0.8f).OnComplete(this.teachClosedActionEnd);
        }
    }

	/// <summary>
	/// Only after the open tween is the action child shown and taps accepted again.
	/// </summary>
	void teachOpenActionEnd(){
		mTeach.transform.FindChild("action").gameObject.SetActive(true);
		m_waitKey = false;
	}

    /// <summary>
    /// teachState is 5 here only when this call has just opened teach_torch2, so hand markers on
    /// unlit teach objects show for that step alone.
    /// </summary>
    void teachClosedActionEnd() {
        updateGameTeach();

		if(teachState == 5){
			GameObject[] teachObjects = GameObject.FindGameObjectsWithTag("teach");
			for(int i = 0; i < teachObjects.Length; i++){
				if(teachObjects[i].GetComponentInChildren<hjlogic>() && !teachObjects[i].GetComponentInChildren<hjlogic>().islit){
					teachObjects[i].transform.FindChild("hand").gameObject.SetActive(true);
				}
			}
		}
    }

	/// <summary>
	/// Tweens every tk2dSprite and tk2dTextMesh under curtrans to white at alpha 0 when hide is
	/// true, else alpha 1, over 0.8 s, replacing any tint with white.
	/// </summary>
	public void hideUi(bool hide, Transform curtrans){
		tk2dSprite[] sprites = curtrans.GetComponentsInChildren<tk2dSprite>();
		for(int i = 0; i < sprites.Length; i++){
			sprites[i].DOColor(new Color(1,1,1,(hide) ? 0 : 1), 0.8f);
		}

		tk2dTextMesh[] texts = curtrans.GetComponentsInChildren<tk2dTextMesh>();
		for(int i = 0; i < texts.Length; i++){
			texts[i].DOColor(new Color(1,1,1,(hide) ? 0 : 1), 0.8f);
		}
	}

	/// <summary>
	/// Runs the current frame and advances the index unless that frame ended the cinema; once every
	/// frame has run, further calls do nothing.
	/// </summary>
	public void cinemaLogic(){
		if(buttonTip != -1){
			if(level.m_instance != null){
				level.m_instance.reSetButtonZ(buttonTip);
			}
			buttonTip = -1;
		}
		
		if(m_curFrame < m_cinemaFrameCount){
			if(cinemaLogic(m_curFrame)){
				return;
			}
			m_curFrame++;
		}		
	}


	/// <summary>
	/// Returns true only for EVENT_END_CINEMA. Each frame first closes the dialog, so it stays open
	/// only for JSON_TALK. Cases that start no dialog, coroutine or callback leave the sequence
	/// paused until something else calls cinemaLogic().
	/// </summary>
	bool cinemaLogic(int frameId){
		
		showDialog(false);

		m_putTower = false;
		cinemadata data = m_cinemeData[frameId];
		eventType = data.m_eventid;
		switch (eventType) {
		case CinemaEventConstant.EVENT_TALK:

			break;
		// Keyid 2, for example, waits two seconds before the next frame.
		case CinemaEventConstant.EVENT_TIME_PAUSE:
			StartCoroutine(cinemaContinue(data.m_keyid));
			break;
		case CinemaEventConstant.EVENT_VIBRATE:
			break;
		case CinemaEventConstant.EVENT_GOTO_SCENE:
			break;
		case CinemaEventConstant.EVENT_END_CINEMA:
			// Cinema 15 fades the game colorback to black in 1.5 s, ends the cinema on completion,
			// and fades back out over 1 s after a 1.5 s delay.
			if(m_curcinemaId == 15){
				game.m_instance.layer_colorback.GetComponent<SpriteRenderer>().color = new Color(0,0,0,0);
				game.m_instance.layer_colorback.gameObject.SetActive(true);
				game.m_instance.layer_colorback.GetComponent<SpriteRenderer>().DOColor(new Color(0,0,0,1),1.5f).OnComplete(this.endCinema);
				game.m_instance.layer_colorback.gameObject.SetActive(true);
				game.m_instance.layer_colorback.GetComponent<SpriteRenderer>().DOColor(new Color(0,0,0,0),1).SetDelay(1.5f);
			}else{
				endCinema();
			}
			return true;
		case CinemaEventConstant.JSON_TALK:
			startDialog(data.m_keyid, data.m_textid);
			break;
		case CinemaEventConstant.MOVEVIEW:
			// On replays, with the flag endCinema sets after cinema 2, the teach is skipped and
			// the next frame follows 0.3 s later.
			if(Utils.m_instance.m_saveIsPlayCinema_level4){ 
				StartCoroutine(cinemaContinue(0.3f));
			}else{
				showTeachMoveView();
			}
			break;
		case CinemaEventConstant.ENABLE_OTHERHERO:
			// Starts a chain that does not advance frames: after 2 s, xiaoqiu moves over 2 s to
			// 0.5 in front of hero2, plays animation 0, and 2 s later is hidden and replaced by
			// the hero2eff effect.
			m_state = 0;
			showOtherHeroAction1();
			break;
		case CinemaEventConstant.HIDE_LONGZI:
			game.m_instance.m_hero.GetComponent<playerController>().graphicsRoot.localRotation = Quaternion.identity;
			game.m_instance.layer_map.transform.FindChild("data/map1/longzi").gameObject.SetActive(true);
			game.m_instance.layer_map.transform.FindChild("data/map1/longzi").GetComponent<SkeletonAnimation>().AnimationName = "juqing";
			break;
		case CinemaEventConstant.SHOW_ALLHERO:
			// After the 1.5 s black fade, showAllheroAction spawns the allhero prefab, fades back
			// and resumes the frames.
			game.m_instance.layer_colorback.GetComponent<SpriteRenderer>().color = new Color(0,0,0,0);
			game.m_instance.layer_colorback.gameObject.SetActive(true);
			game.m_instance.layer_colorback.GetComponent<SpriteRenderer>().DOColor(new Color(0,0,0,1),1.5f).OnComplete(this.showAllheroAction);
			break;
		case CinemaEventConstant.ROLE_LEAVE:
			// fenli appears where the hero stands; the hero is then hidden and shifted 1 unit
			// along x, and hero2 is hidden too.
			game.m_instance.layer_map.transform.FindChild("data/map1/fenli").gameObject.SetActive(true);
			game.m_instance.layer_map.transform.FindChild("data/map1/fenli").transform.position = game.m_instance.m_hero.transform.position;
			if(game.m_instance.m_hero){
				game.m_instance.m_hero.gameObject.SetActive(false);
				game.m_instance.m_hero.transform.position = new Vector3(game.m_instance.m_hero.transform.position.x + 1, game.m_instance.m_hero.transform.position.y, game.m_instance.m_hero.transform.position.z);
			}
			if(game.m_instance.m_hero2){
			game.m_instance.m_hero2.gameObject.SetActive(false);
			}
			break;
		// Same replay skip as MOVEVIEW, keyed on the level 1 flag. On first play the camera button
		// is brought 20 units closer so it shows above the half-transparent backdrop.
		case CinemaEventConstant.WAITKEY_SHOWSECONDWORLD:
			if(Utils.m_instance.m_saveIsPlayCinema_level1){
				StartCoroutine(cinemaContinue(0.3f));
			}else{
				// The overlay fades to 50% alpha; showSecondWorldEvent later reverses this setup
				// and resumes the frames.
				transform.FindChild("data/colorback").GetComponent<tk2dSprite>().color = new Color(1,1,1,0);
				transform.FindChild("data/colorback").gameObject.SetActive(true);
				transform.FindChild("data/colorback").GetComponent<tk2dSprite>().DOColor(new Color(1,1,1,0.5f),0.8f);

				game.m_instance.button_changeCamera.GetComponent<tk2dSprite>().DOColor(new Color(1, 1, 1, 1), 1f);
				game.m_instance.button_changeCamera.transform.position = new Vector3(game.m_instance.button_changeCamera.transform.position.x, game.m_instance.button_changeCamera.transform.position.y, game.m_instance.button_changeCamera.transform.position.z - 20);
				game.m_instance.button_changeCamera.transform.FindChild("hand").gameObject.SetActive(true);
			}
			break;
		case CinemaEventConstant.TOSCENE:
			break;
		// WAIT and HH block taps until endWaitKey is called from outside.
		case CinemaEventConstant.WAIT:
			m_waitKey = true;
			break;
		case CinemaEventConstant.HH:
			m_waitKey = true;
			break;
		case CinemaEventConstant.GameTeach:
			// Teach mode reuses layer_dialog with its info, back and icon children hidden,
			// activating it directly so m_showDialog stays false.
			layer_dialog.transform.FindChild("info").gameObject.SetActive(false);
			layer_dialog.transform.FindChild("back").gameObject.SetActive(false);
			layer_dialog.transform.FindChild("btn_showtext/icon").gameObject.SetActive(false);

			layer_dialog.transform.gameObject.SetActive(true);

			this.showGameTeach = true;
			this.teachState = 0;

			hideUi(false, game.m_instance.layer_ui.transform.FindChild("TL").transform);
			hideUi(false, game.m_instance.layer_ui.transform.FindChild("TR/data/hp").transform);
			hideUi(false, game.m_instance.layer_ui.transform.FindChild("TR/data/btn_usetorch").transform);
			
			updateGameTeach();

			break;
		default:
			Debug.Log("eventID == " + eventType);
			break;
		}
		return false;
	}

	/// <summary>
	/// WaitForSeconds runs in scaled time, so Time.timeScale stretches every delayed continue;
	/// endCinema sets it back to 1.
	/// </summary>
	IEnumerator cinemaContinue(float time){
		yield return new WaitForSeconds(time);
		cinemaLogic();
	}

	void showOtherHeroAction1(){
		game.m_instance.layer_map.transform.FindChild("data/map1/xiaoqiu").DOMove(new Vector3(game.m_instance.m_hero2.transform.position.x,game.m_instance.m_hero2.transform.position.y,game.m_instance.m_hero2.transform.position.z - 0.5f), 2).OnComplete(this.showOtherHeroAction2).SetDelay(2);
	}
	void showOtherHeroAction2(){
		game.m_instance.layer_map.transform.FindChild("data/map1/xiaoqiu").GetComponent<SkeletonAnimation>().AnimationName = "0";
		StartCoroutine(showOtherHeroAction3(2));
	}
	IEnumerator showOtherHeroAction3(float time){
		yield return new WaitForSeconds(time);
		game.m_instance.layer_map.transform.FindChild("data/map1/xiaoqiu").gameObject.SetActive(false);
		Utils.m_instance.addeff("cinemaData/heroe2ff", game.m_instance.m_hero2.transform.position, "hero2eff");
	}


	void showAllheroAction(){
		// The prefab sits 4 units further in z and becomes a child of this object, so it goes when
		// the cinema is destroyed.
		GameObject obj = Instantiate(Utils.m_instance.load("cinemaData/allhero"));
		obj.transform.position = new Vector3(transform.position.x,transform.position.y,transform.position.z + 4);
		obj.transform.parent = transform;
		
		game.m_instance.layer_colorback.gameObject.SetActive(true);
		game.m_instance.layer_colorback.GetComponent<SpriteRenderer>().DOColor(new Color(0,0,0,0),1).OnComplete(this.showAllheroAction2);
	}
	void showAllheroAction2(){
		StartCoroutine(cinemaContinue(1));
	}

	/// <summary>
	/// First-play MOVEVIEW path: switches world, dims map1 with a 50% black overlay, and spawns a
	/// half-speed hand animation at the camera button whose events drive HandleEvent.
	/// </summary>
	void showTeachMoveView(){

		
		game.m_instance.showCinemaSceondWorld();

		game.m_instance.layer_map.transform.FindChild("data/map1/colorback").GetComponent<SpriteRenderer>().color = new Color(0,0,0,0);
		game.m_instance.layer_map.transform.FindChild("data/map1/colorback").gameObject.SetActive(true);
		game.m_instance.layer_map.transform.FindChild("data/map1/colorback").GetComponent<SpriteRenderer>().DOColor(new Color(0,0,0,0.5f),0.8f);

		GameObject hand = Instantiate(Utils.m_instance.load("cinemaData/hand"));
		hand.transform.position = new Vector3(game.m_instance.button_changeCamera.transform.position.x, game.m_instance.button_changeCamera.transform.position.y, transform.position.z);
		hand.transform.parent = transform;
		hand.GetComponent<SkeletonAnimation>().state.Event += HandleEvent;
		hand.GetComponent<SkeletonAnimation>().timeScale = 0.5f;
	}

	/// <summary>
	/// Event 0 switches world again; event 3 ends the cinema and fades the overlay away. Every
	/// event name must parse as an integer, since int.Parse throws otherwise.
	/// </summary>
	void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e){
		if(e.ToString() == "0"){
			game.m_instance.showCinemaSceondWorld();
		}else if(e.ToString() == "3"){
			endCinema();

			game.m_instance.layer_map.transform.FindChild("data/map1/colorback").GetComponent<SpriteRenderer>().DOColor(new Color(0,0,0,0),0.8f);
		}
		m_state = int.Parse(e.ToString());
	}

	/// <summary>
	/// Marking the id in m_saveCinmaState stops its trigger in cinemaLogic from loading it again.
	/// </summary>
	public void endCinema(){
		m_waitKey = false;

		Time.timeScale = 1;

		Utils.m_instance.m_saveCinmaState[m_curcinemaId] = true;
		ShowModule.m_instance.event_cinemaState(m_curcinemaId);

		// Destroy takes effect at the end of the frame, so the rest of this method still runs.
		Object.Destroy(transform.gameObject);

		Utils.m_instance.m_cinemaState = false;
		// Cinema 24 sets game end state 6 instead of restoring the UI.
		if(m_curcinemaId == 24){
			game.m_instance.m_gameEndState = 6;
		}else{
			if(game.m_instance != null){
				game.m_instance.hideUi(false);
			}
		}
		// These flags make WAITKEY_SHOWSECONDWORLD and MOVEVIEW skip their teach setup on later
		// plays.
		if(m_curcinemaId == 0){
			Utils.m_instance.m_saveIsPlayCinema_level1 = true;
		}else if(m_curcinemaId == 2){
			Utils.m_instance.m_saveIsPlayCinema_level4 = true;
		}
		if(level.m_instance != null){
			level.m_instance.m_showLayer = false;

			if(m_curcinemaId == 33){
				Utils.m_instance.m_save_playLevelTeach = true;
				level.m_instance.haveRewards();
			}
		}
	}


	//第二世界切换解锁后开启游戏演示
	public void showSecondWorldEvent(){

		// Undoes the WAITKEY_SHOWSECONDWORLD setup: the button moves back 20 units in z, its hand
		// is hidden, the overlay fades, the button takes sprite 11, and the frames resume after
		// 0.8 s.
		game.m_instance.button_changeCamera.transform.position = new Vector3(game.m_instance.button_changeCamera.transform.position.x, game.m_instance.button_changeCamera.transform.position.y, game.m_instance.button_changeCamera.transform.position.z + 20);
		game.m_instance.button_changeCamera.transform.FindChild("hand").gameObject.SetActive(false);

		transform.FindChild("data/colorback").GetComponent<tk2dSprite>().DOColor(new Color(1,1,1,0),0.8f);

		game.m_instance.button_changeCamera.GetComponent<tk2dSprite>().SetSprite(11);

		StartCoroutine(cinemaContinue(0.8f));
	}

	private int utf8_char_len( char firstByte) {
		return 1;
	}
}
