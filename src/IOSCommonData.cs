/*
 * iOS counterpart of the device info holder. On a REFRESH_INFO event it splits the message on
 * commas, stores piece i under (eDevInfo)i, and then calls the bound refresh delegate.
 */
using UnityEngine;


public class IOSCommonData : BaseDevData
{
    public IOSCommonData()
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
        // Example: "en,US,13" gives language en, country US and os 13.
        string[] data = json.Split(',');
        for (int i = 0; i < data.Length; i++)
        {
            _strMap.Add((eDevInfo)i, data[i]);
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
        string strValue = string.Empty;
        // A missing key logs a message and returns the value TryGetValue leaves in strValue, which
        // is null.
        if (!_strMap.TryGetValue(e, out strValue))
        {
            Debug.Log("key is not exist!");
        }
        return strValue;
    }

    public override string GetLanByEnum(eDevInfo e)
    {
        // On iOS, language lookups reuse the device info map.
        string strMsg = GetDevInfoByEnum(e);
        Debug.Log("GetLanByEnum --- cur lan .... load ios lan  == " + strMsg);
        return strMsg;
    }
}
