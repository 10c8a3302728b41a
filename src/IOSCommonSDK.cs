/*
 * iOS implementation of UserSDKBase. InitSDK attaches CommonSDKBehaviour under the _data object,
 * and device info and mail requests go through CommonSDKBehaviour.Intance. TWLoginAndShare builds
 * a tweet intent link and opens it with Application.OpenURL.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class IOSCommonSDK : UserSDKBase
{
    private const string _devKey = "YOUR_APPSFLYER_DEV_KEY";
    private const string _appID = "YOUR_APPLE_APP_ID";

    //image data...
    private const string _twImageUrl = "https://media.example/status/1/photo/1";
    private const string _fbImageUrl = "https://media.example/images/share.jpg";
    private const string _url = "http://link.example/share";
    public const string _twitterAddress = "https://twitter.com/intent/tweet";

    //--init gameobject
    void AttackMain()
    {
        GameObject map = GameObject.Find("_data");
        if (map != null)
        {
            GameObject go = new GameObject("SDKMain");
            go.transform.parent = map.transform;
            go.AddComponent<CommonSDKBehaviour>();
        }
    }

    //--------------------------------------1--init--setclass
    public override void InitSDK()
    {
        AttackMain();
    }

    private void InitCallback()
    {
    }

    /// <summary>
    /// Freezes game time while the game is hidden and restores normal speed once it is shown again;
    /// a timeScale of 0 stops time-based updates.
    /// </summary>
    private void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
    }

    //--------------------------------------2--get--devinfo
    public override void GetDevInfo()
    {
        CommonSDKBehaviour.Intance.GetDevInfo();
    }
    //--------------------------------------3-pay--------
    public override void TestPay()
    {
    }
    //------4--email---------
    public override void SendMail()
    {
        CommonSDKBehaviour.Intance.SendMail();
    }
    //-------------------5-----facebook----------
    public override void SendLevelInfoByParams(string eventName, int totalTime, string pos)
    {
        Dictionary<string, string> param = new Dictionary<string, string>();
        param.Add("af_level_time", totalTime.ToString());
        param.Add("af_level_pos", pos);
    }

    public override void FBLoginAndShare()
    {
    }

    //--------------------------------------6-----platform--tw--------
    public override void TWLoginAndShare(string defaultStr=null)
    {
        // The query holds the escaped text, then the escaped image link with no separator in
        // between, then &url= and the escaped share link.
        StringBuilder builder = new StringBuilder(_twitterAddress);
        builder.Append("?text=");
        // A null or empty argument falls back to the built-in message.
        if (string.IsNullOrEmpty(defaultStr))
        {
            builder.Append(WWW.EscapeURL(" I am enjoy #LitTheTorch.It`s stunning.Can you play better than me?!"));
        }
        else
        {
            builder.Append(WWW.EscapeURL(defaultStr));
        }
        builder.Append(WWW.EscapeURL(_twImageUrl));
        builder.Append("&url=");
        builder.Append(WWW.EscapeURL(_url));
        // Each part is escaped separately, so spaces and symbols in the message cannot break the
        // query string.
        Application.OpenURL(builder.ToString());
    }
}
