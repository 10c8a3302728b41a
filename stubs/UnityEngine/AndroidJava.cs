// Stand-in for the Unity engine's Java bridge: AndroidJavaClass("com.unity3d.player.UnityPlayer")
// hands out the activity stand-in (stubs/Android) as its "currentActivity".
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        internal string m_class;
        public AndroidJavaObject(string className) { m_class = className; }

        public T GetStatic<T>(string field)
        {
            if (m_class == "com.unity3d.player.UnityPlayer" && field == "currentActivity") return (T)(object)new AndroidJavaObject("currentActivity");
            return default(T);
        }
        public void Call(string method, params object[] args) { Android.Activity.Call(method, args); }
        public T CallStatic<T>(string method, params object[] args) { return (T)Android.Activity.Call(method, args); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
