/*
 * Lazily created singleton whose constructor always builds the Android SDK with an Android device
 * info holder, so the first use of It subscribes that holder to REFRESH_INFO.
 */
using UnityEngine;

public class UserSdkMgr
{
    private UserSDKBase _sdk;
    private static UserSdkMgr _it;
    public UserSdkMgr()
    {
        SetSdk();
    }

    public UserSDKBase sdk { get { return this._sdk; } }

    public static UserSdkMgr It
    {
        get
        {
            if(_it==null)
            {
                _it = new UserSdkMgr();
            }
            return _it;
        }
    }

    private void SetSdk()
    {
        _sdk = new AndroidCommonSDK();
        _sdk.CreatData(new AndroidCommonData());
    }
}
