using System.Globalization;
using System.Reflection;
using UnityEngine;
using Xunit;

public class LanguageTests
{
    /// <summary>
    /// Restores the culture in finally, so a failing assertion does not leak a culture into later
    /// tests.
    /// </summary>
    static void withCulture(string name, System.Action a)
    {
        CultureInfo old = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo(name);
        try { a(); } finally { CultureInfo.CurrentCulture = old; }
    }

    static string settingsLanguageLabel()
    {
        Host.Do("press btn_setting");
        return Host.Get<UILabel>("setting(Clone)/data/btn_changeLanguage/info/mess/bar/text").text;
    }

    [Fact]
    public void TheDevicesLanguageIsUsedWhenNoneIsSaved()
    {
        // With nothing saved, de-DE picks German, ja-JP falls back to the English label and zh-TW
        // picks cn_f.
        withCulture("de-DE", () =>
        {
            Host.StartLevelSelect();
            Assert.Equal(languageConstant.de, Utils.m_instance.m_curLanguageId);
            Assert.Equal("Sprache", settingsLanguageLabel());
        });
        withCulture("ja-JP", () =>
        {
            Host.StartLevelSelect();
            Assert.Equal("Language", settingsLanguageLabel());
        });
        withCulture("zh-TW", () =>
        {
            Host.StartLevelSelect();
            Assert.Equal(languageConstant.cn_f, Utils.m_instance.m_curLanguageId);
        });
    }

    [Fact]
    public void ASavedLanguageWinsAndTheCnBuildForcesChinese()
    {
        withCulture("de-DE", () =>
        {
            // A saved fr wins over the de-DE device.
            Host.StartLevelSelect(("m_curLanguageId", languageConstant.fr));
            Assert.Equal(languageConstant.fr, Utils.m_instance.m_curLanguageId);

            Host.Start("loadData", ("m_xuyanState", 1), ("m_save_playLevelTeach", 1), ("m_curLanguageId", languageConstant.fr));
            // The cn build overrides the saved fr once loading has run for 7 seconds.
            Utils.m_instance.m_curLanState = CUR_LAN.cn;
            Host.Wait(7);
            Assert.Equal(languageConstant.cn, Utils.m_instance.m_curLanguageId);
        });
    }

    [Fact]
    public void TheSettingsLanguageListChangesIt()
    {
        Host.StartLevelSelect(("m_curLanguageId", languageConstant.en));
        settingsLanguageLabel();
        Host.Do("press btn_changeLanguage");
        Assert.True(Host.Find("language(Clone)/data/list/txt0/arrow").activeSelf);
        // txt4 is Russian. Choosing it moves the arrow off txt0 and relabels the open settings at
        // once.
        Assert.Equal("Русский", Host.Get<UILabel>("language(Clone)/data/list/txt4/info/mess/bar/text").text);
        Host.Do("press txt4");
        Assert.Equal(languageConstant.ru, Utils.m_instance.m_curLanguageId);
        Assert.True(Host.Find("language(Clone)/data/list/txt4/arrow").activeSelf);
        Assert.False(Host.Find("language(Clone)/data/list/txt0/arrow").activeSelf);
        Assert.Equal(60, Host.Get<tk2dSprite>("language(Clone)/data/list/txt4/back").spriteId);
        Assert.Equal("Язык", Host.Get<UILabel>("setting(Clone)/data/btn_changeLanguage/info/mess/bar/text").text);
        Host.Do("press btn_settingLanguage_exit");
        Host.Wait(0.1f);
        Assert.Null(Host.Find("language(Clone)"));
    }

    [Fact]
    public void CutsceneTextFollowsTheLanguageWithLineBreaksAndContinuedEntries()
    {
        Host.Start("loadData");
        Utils u = Utils.m_instance;
        u.m_curLanguageId = languageConstant.de;
        // The German text keeps its line break.
        Assert.Equal("Drück diesen Knopf,\num ein Fenster zur zweiten Welt zu öffnen, und sieh nach, was auf der anderen Seite liegt.", u.getCinemaText(18));
        // An id of -1 falls back to the English text.
        u.m_curLanguageId = -1;
        Assert.Equal("Thank you - let's go home.", u.getCinemaText(92));
        u.m_curLanguageId = languageConstant.cn_f;
        Assert.Equal("以後再說", u.getCinemaText(73));
        // Tip data is zero based, so index 16 is level 17.
        Assert.StartsWith("第17关", u.m_tipTextData[16].m_tip1);
    }

    [Fact]
    public void TheYoumuziBuildReadsChineseOnly()
    {
        Host.Start("loadData");
        Utils.m_instance.m_curLanState = CUR_LAN.YOUMUZI;
        // Start is private and is run again so the text reloads under the new build. Only Chinese
        // is read, so the German field stays null and a German selection still returns Chinese.
        typeof(Utils).GetMethod("Start", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Utils.m_instance, null);
        Utils.m_instance.m_curLanguageId = languageConstant.de;
        Assert.Equal("点按这个按钮，\n打开通往第二世界的窗口，看看另一边有什么。", Utils.m_instance.getCinemaText(18));
        Assert.Null(Utils.m_instance.m_cinemaTextData[18].m_de);
    }
}

public class SdkTests
{
    [Fact]
    public void AndroidDevInfoArrivesAsJsonThroughTheActivityAndSdkMain()
    {
        Host.Start("loadData");
        Assert.Contains("activity: QueryDevInfo", Host.Log);
        Assert.NotNull(Host.Find("_data/SDKMain").GetComponent<CommonSDKBehaviour>());
        // The JSON arrives as a message to the SDKMain object. Its "dev" key answers eDevInfo.os,
        // and its language sets the game language.
        Android.Activity.UnitySendMessage("SDKMain", "ShowDevInfo", "{\"language\":\"pt\",\"country\":\"BR\",\"dev\":\"phone\"}");
        Assert.Equal("BR", UserSdkMgr.It.sdk.data.GetDevInfoByEnum(eDevInfo.country));
        Assert.Equal("phone", UserSdkMgr.It.sdk.data.GetDevInfoByEnum(eDevInfo.os));
        Assert.Equal(languageConstant.pt, ShowModule.m_instance.getCurLanguage());
        Assert.Contains("dev info: pt BR", Host.Log);
    }

    [Fact]
    public void IosDevInfoIsACommaListAndAMissingEntryReadsNull()
    {
        Host.Start("loadData");
        IOSCommonData ios = new IOSCommonData();
        bool refreshed = false;
        ios.BindEvent(() => refreshed = true);
        MethodInfo refresh = typeof(IOSCommonData).GetMethod("RefreshInfo", BindingFlags.Instance | BindingFlags.NonPublic);
        // The iOS list is language then country, so with no third entry os reads null. A refresh
        // without params keeps the last values.
        refresh.Invoke(ios, new object[] { new HEventWithParams("REFRESH_INFO", "fr,FR") });
        Assert.True(refreshed);
        Assert.Equal("fr", ios.GetLanByEnum(eDevInfo.language));
        Assert.Null(ios.GetDevInfoByEnum(eDevInfo.os));
        refresh.Invoke(ios, new object[] { new HEvent("REFRESH_INFO") });
        Assert.Equal("FR", ios.GetDevInfoByEnum(eDevInfo.country));
    }

    [Fact]
    public void TestPayAndMailGoThroughTheActivity()
    {
        Host.Start("loadData");
        UserSdkMgr.It.sdk.TestPay();
        UserSdkMgr.It.sdk.SendMail();
        Assert.Contains("activity: PayOnClick", Host.Log);
        Assert.Contains("activity: SendMail", Host.Log);
    }
}
