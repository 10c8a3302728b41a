/*
 * Declares the device info keys and the platform SDK contract. Each implementation holds a
 * BaseDevData set through CreatData and exposed by data; its map is keyed by eDevInfo in the order
 * language, country, os.
 */
using UnityEngine;

public enum eDevInfo
{
    language,
    country,
    os
}

public abstract class UserSDKBase
{
    private BaseDevData _data;

    public BaseDevData data { get { return this._data; } }

    public void CreatData(BaseDevData devData)
    {
        this._data = devData;
    }

    public abstract void InitSDK();

    //--comon---------------
    public abstract void GetDevInfo();

    public abstract void TestPay();

    public abstract void SendMail();

    //---send info---------
    public abstract void SendLevelInfoByParams(string eventName, int totalTime, string pos);

    //facebook
    public abstract void FBLoginAndShare();

    //twitter
    public abstract void TWLoginAndShare(string defaultStr = null);
}
