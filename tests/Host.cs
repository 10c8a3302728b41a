using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine is global: the test classes run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the player as the program does, with a fresh PlayerPrefs file, and drives it with host input.</summary>
public static class Host
{
    static StringWriter s_out;
    public static string Log { get { return s_out.ToString(); } }

    /// <summary>A fresh PlayerPrefs file holding the given saved values (ints, floats, strings), then the scene.
    /// A save holds six lives and a fresh life timer unless it says otherwise.</summary>
    public static void Start(string scene, params (string key, object value)[] saved)
    {
        Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt"));
        PlayerPrefs.DeleteAll();
        if (saved.Length > 0)
        {
            PlayerPrefs.SetInt("m_saveMaxLevel", 0);
            PlayerPrefs.SetInt("m_save_hpData", 6);
            PlayerPrefs.SetInt("m_saveAddHpCgTime", Utils.TickToSec(DateTime.Now.Ticks));
            PlayerPrefs.SetInt("m_save_curDay", (int)(DateTime.Now.Ticks / TimeSpan.TicksPerDay));
            PlayerPrefs.SetInt("m_curLanguageId", -1);
            foreach (var (key, value) in saved)
            {
                if (value is int i) PlayerPrefs.SetInt(key, i);
                else if (value is float f) PlayerPrefs.SetFloat(key, f);
                else PlayerPrefs.SetString(key, (string)value);
            }
            PlayerPrefs.Save();
        }
        Android.Activity.PayForTests(false);
        s_out = new StringWriter();
        Console.SetOut(s_out);
        PlayerLoop.Start(scene);
        PlayerLoop.Step();
    }

    /// <summary>From loadData (the persistent _data object) to the scene main sends the player to.</summary>
    public static void StartGame(params (string key, object value)[] saved)
    {
        Start("loadData", saved);
        Wait(7);
    }

    /// <summary>Level select, with the prologue won and its tutorial seen.</summary>
    public static void StartLevelSelect(params (string key, object value)[] saved)
    {
        var all = new (string, object)[saved.Length + 2];
        all[0] = ("m_xuyanState", 1);
        all[1] = ("m_save_playLevelTeach", 1);
        saved.CopyTo(all, 2);
        StartGame(all);
        Assert.Equal("level", PlayerLoop.sceneName);
    }

    /// <summary>The first level's game scene, its map started.</summary>
    public static void StartLevelOne(params (string key, object value)[] saved)
    {
        StartGame(saved);
        Assert.Equal("game", PlayerLoop.sceneName);
        PlayerLoop.Step();
    }

    /// <summary>Level 11, the last of a chapter not yet bought, won and rated "later": the chapter offer opens.</summary>
    public static void StartChapterOffer()
    {
        StartLevelOne(("m_saveMaxLevel", 10));
        Utils.m_instance.m_cruPlayLevel = 10;
        Utils.m_instance.loadLayer_evaluate();
        Do("press btn_no");
    }

    public static void Wait(float seconds) { PlayerLoop.Run(seconds); }
    public static void Do(params string[] lines) { foreach (string l in lines) Player.Exec(l); }
    public static GameObject Find(string path) { return Player.find(path); }
    public static T Get<T>(string path) { return Find(path).GetComponent<T>(); }
}
