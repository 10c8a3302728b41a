/*
 * Runs the title scene. On start it tweens the layers into place, scrolls a cloud layer endlessly,
 * plays music and sets the language id. After two seconds it shows a pulsing tip, enables taps and
 * calls Iap login, which a tap can call again. VshowContinue then picks the next scene.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class main : MonoBehaviour {
	public static main m_instance;
	public bool showContinue;
	public GameObject m_tip;
	// Use this for initialization

	public Transform layer_scale;
	public Transform layer_moveL;
	public Transform layer_moveR;
	void Start () 
	{
		m_instance = this;
		layer_scale.transform.DOScale(Vector3.one,1.5f).SetDelay(0.3f);
		layer_moveL.transform.DOMove(layer_moveL.parent.transform.position,1.5f).SetDelay(0.3f);
		layer_moveR.transform.DOMove(layer_moveR.parent.transform.position,1.5f).SetDelay(0.3f);

		layer_scale.transform.FindChild ("yun").transform.DOMoveX (-19.2f, 80).SetEase (Ease.Linear).OnComplete (initYunAction);
		audionlogic.m_instance.PlayMusic (5);

		if(Utils.m_instance.m_xuyanState)
		{
			Utils.m_instance.m_useMainMusic =true;
		}
		// The cn language state always forces the cn id; otherwise an id of -1 counts as unset and
		// is filled from ShowModule.
		if(Utils.m_instance.m_curLanState == CUR_LAN.cn)
		{
			Utils.m_instance.m_curLanguageId = languageConstant.cn;
		}else
			if(Utils.m_instance.m_curLanguageId == -1)
		{
			Utils.m_instance.m_curLanguageId = ShowModule.m_instance.getCurLanguage();
		}
		StartCoroutine (changeLogo(2f));
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	void initYunAction()
	{
		Transform TTyun = layer_scale.transform.FindChild ("yun").transform;
		// Jumps the cloud 38.4 units right and scrolls it back to -19.2 over 160 seconds,
		// rescheduling itself so the loop never ends.
		TTyun.position = new Vector3 (TTyun.position.x + 38.4f, TTyun.position.y, TTyun.position.z);
		TTyun.transform.DOMoveX (-19.2f, 160).SetEase (Ease.Linear).OnComplete (initYunAction);
	}
	
	void OnTap(TapGesture gesure)
	{
		if(showContinue)
		{
			Iap.m_instance.login();
		}
	}

	public void VshowContinue()
	{
		if(!Utils.m_instance.m_xuyanState){
			Utils.m_instance.LoadLevelAsync("game");
		}else{
			Utils.m_instance.LoadLevelAsync("level");
		}
	}

	IEnumerator changeLogo(float time)
	{
		yield return new WaitForSeconds (time);
		m_tip.gameObject.SetActive(true);
		m_tip.transform.DOScale(new Vector3(1.25f,1.1f),0.6f).SetLoops(-1,LoopType.Yoyo);
		showContinue = true;
		Iap.m_instance.login();
	}
}
