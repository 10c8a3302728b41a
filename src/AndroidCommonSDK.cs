/*
 * Android implementation of UserSDKBase. InitSDK attaches a CommonSDKBehaviour to a new SDKMain
 * object under the scene's _data object and starts Umeng analytics. Device info, test pay and mail
 * requests are forwarded to CommonSDKBehaviour.Intance, which calls into the current Android
 * activity.
 */
using UnityEngine;
using System.Collections.Generic;

public class AndroidCommonSDK : UserSDKBase
{
    //--init gameobject
    void AttackMain()
    {
        // If no object named _data exists, neither the SDKMain object nor its behaviour is
        // created.
        GameObject map = GameObject.Find("_data");
        if (map != null)
        {
            GameObject go = new GameObject("SDKMain");
            go.transform.parent = map.transform;
            go.AddComponent<CommonSDKBehaviour>();
        }
    }
    //--------------------------------
    //--------------------------------------1--init--setclass
    public override void InitSDK()
    {
        AttackMain();

        // The channel id comes from Iap.m_instance.getAppid(), so the Iap component must have run
        // its Start before InitSDK is called.
        Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", Iap.m_instance.getAppid());
    }

    //--------------------------------------2--get--devinfo
    public override void GetDevInfo()
    {
        CommonSDKBehaviour.Intance.GetDevInfo();
    }
    //--------------------------------------3-pay--------
    public override void TestPay()
    {
        CommonSDKBehaviour.Intance.TestPay();
    }
    //------4--email---------
    public override void SendMail()
    {
        CommonSDKBehaviour.Intance.SendMail();
    }

    //------5--share-------------
    public override void FBLoginAndShare()
    {
    }

    public override void TWLoginAndShare(string defaultStr = null)
    {
    }

    //------6-----------
    public override void SendLevelInfoByParams(string eventName, int totalTime, string pos)
    {
        Dictionary<string, string> param = new Dictionary<string, string>();
        param.Add("af_level_time",totalTime.ToString());
        param.Add("af_level_pos", pos);
    }
}
