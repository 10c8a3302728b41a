/*
 * Keeps Android device info in a map from eDevInfo to string. Each REFRESH_INFO event carrying a
 * JSON string refills the map and then calls the delegate set through BindEvent. GetDevInfoByEnum
 * returns null until the first event has filled the map.
 */
using UnityEngine;
using LitJson;

public class AndroidCommonData : BaseDevData
{
    public AndroidCommonData()
    {
        Init();
    }

    private void Init()
    {
        GlobalEvents.It.events.bindEventListener(true, "REFRESH_INFO", RefreshInfo);
    }

    private void RefreshInfo(HEvent evt)
    {
        HEventWithParams parasEvent = evt as HEventWithParams;
        if (parasEvent == null) return;

        _strMap.Clear();
        string json = (string)parasEvent.paras[0];
        JsonData data = JsonMapper.ToObject(json);
        // Entry i of strDefine fills key (eDevInfo)i, so the JSON values language, country and dev
        // become the first three enum keys.
        for (int i = 0; i < strDefine.Length; i++)
        {
            _strMap.Add((eDevInfo)i, data[strDefine[i]].ToString());
        }
        if (_toRefresh != null)
        {
            _toRefresh();//call delegate..update info..
        }
        else
        {
            Debug.LogError("ToRefresh is null!");
        }
    }

    public override string GetDevInfoByEnum(eDevInfo e)
    {
        if (this._strMap.Count == 0) return null;
        return _strMap[e];
    }

    public override string GetLanByEnum(eDevInfo e)
    {
        return "null";
    }
}
