/*
 * Component that each SDK class reaches through the static Intance property; Awake stores the
 * instance that is created when the component is added to a GameObject. Each public method looks
 * up the current activity through UnityPlayer and calls a Java method by name with no arguments.
 * ShowDevInfo takes a message string and rebroadcasts it as a REFRESH_INFO event, which the device
 * info holders parse.
 */
using UnityEngine;

public class CommonSDKBehaviour : MonoBehaviour
{
    static CommonSDKBehaviour _intance;
    public static CommonSDKBehaviour Intance
    {
        get
        {
            if(_intance==null)
            {
                _intance = new CommonSDKBehaviour();
            }

            return _intance;
        }
    }

    void Awake()
    {
        _intance = this;
    }

    //------------------------------1--init------
    public void GetDevInfo()
    {
        // The using blocks dispose the Java class and activity references after each call.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("QueryDevInfo");
            }
        }
    }
    //------------------------------2--pay------
    public void TestPay()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("PayOnClick");
            }
        }
    }

    //-------------------3-----send email----------
    public void SendMail()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("SendMail");
            }
        }
    }

    //------------------------------5--twitter--------
    public void SendTW()
    {
    }
    //for developer..
    private void ShowDevInfo(string msg)
    {
        // The message becomes the event's first parameter, which RefreshInfo in each data class
        // casts to string.
        GlobalEvents.It.events.dispatchEvent(new HEventWithParams("REFRESH_INFO", msg));
    }
}
