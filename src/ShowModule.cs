using UnityEngine;

/// <summary>
/// Sits on the persistent _data object: starts the SDK, asks for the device info and hands sharing,
/// mail and cutscene reports on to it.
/// </summary>
public class ShowModule : MonoBehaviour {

	public static ShowModule m_instance;

	void Start () {
		m_instance = this;

		UserSdkMgr.It.sdk.InitSDK();
		UserSdkMgr.It.sdk.data.BindEvent(refreshDevInfo);
		UserSdkMgr.It.sdk.GetDevInfo();
	}

	void refreshDevInfo()
	{
		Debug.Log("dev info: " + UserSdkMgr.It.sdk.data.GetDevInfoByEnum(eDevInfo.language) + " " + UserSdkMgr.It.sdk.data.GetDevInfoByEnum(eDevInfo.country));
	}

	/// <summary>
	/// The device language as a languageConstant id; Chinese from Taiwan, Hong Kong or Macau is the
	/// traditional script. English when the language is unknown or not yet known.
	/// </summary>
	public int getCurLanguage()
	{
		string lan = UserSdkMgr.It.sdk.data.GetDevInfoByEnum(eDevInfo.language);
		string country = UserSdkMgr.It.sdk.data.GetDevInfoByEnum(eDevInfo.country);
		switch(lan)
		{
			case "zh":
				return (country == "TW" || country == "HK" || country == "MO") ? languageConstant.cn_f : languageConstant.cn;
			case "de":
				return languageConstant.de;
			case "fr":
				return languageConstant.fr;
			case "ru":
				return languageConstant.ru;
			case "pt":
				return languageConstant.pt;
		}
		return languageConstant.en;
	}

	public void fbShare(string str)
	{
		UserSdkMgr.It.sdk.FBLoginAndShare();
	}

	public void ttShaer(string str)
	{
		UserSdkMgr.It.sdk.TWLoginAndShare(str);
	}

	public void SendMail(string str)
	{
		UserSdkMgr.It.sdk.SendMail();
	}

	public void event_cinemaState(int id)
	{
		Umeng.Analytics.Event("cinema", id.ToString());
	}
}
