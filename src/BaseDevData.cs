/*
 * Shared state for the per-platform device info holders: the JSON key names the Android subclass
 * reads, the filled map, and the callback that subclasses invoke after filling it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public abstract class BaseDevData
{
    protected string[] strDefine = new string[]{"language", "country", "dev" };
    protected Dictionary<eDevInfo, string> _strMap = new Dictionary<eDevInfo, string>();
    protected Action _toRefresh;

    public void BindEvent(Action e)
    {
        this._toRefresh = e;
    }

    public abstract string GetDevInfoByEnum(eDevInfo e);
    public abstract string GetLanByEnum(eDevInfo e);
}
