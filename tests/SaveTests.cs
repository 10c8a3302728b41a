/*
 * Save round-trip tests: values set on Utils and written by saveData must come back after loadData
 * starts again, and a stored reward string replaces the default reward array.
 */
using UnityEngine;
using Xunit;

public class SaveTests
{
    [Fact]
    public void SavedProgressComesBackAfterARestart()
    {
        Host.Start("loadData");
        Utils u = Utils.m_instance;
        u.m_saveMaxLevel = 7; u.m_xuyanState = true; u.m_curLanguageId = languageConstant.fr; u.m_lastPlayLevel = 6;
        u.m_save_torchPropData = 4; u.m_save_hpData = 2; u.m_save_buyTip = true; u.m_save_playTime = 42.5f;
        u.m_save_PlayTimeReward[2] = true;
        u.saveData();

        // PlayerLoop.Start plus one Step reloads from storage. Utils.m_instance is read again
        // after the restart.
        PlayerLoop.Start("loadData");
        PlayerLoop.Step();
        u = Utils.m_instance;
        Assert.Equal(7, u.m_saveMaxLevel);
        Assert.True(u.m_xuyanState);
        Assert.Equal(languageConstant.fr, u.m_curLanguageId);
        Assert.Equal(6, u.m_lastPlayLevel);
        Assert.Equal(4, u.m_save_torchPropData);
        Assert.Equal(2, u.m_save_hpData);
        Assert.True(u.m_save_buyTip);
        // Play time keeps counting while the scene runs, so only a lower bound is checked.
        Assert.True(u.m_save_playTime >= 42.5f);
        Assert.Equal(new[] { false, false, true, false, false, false }, u.m_save_PlayTimeReward);
    }

    [Fact]
    public void AStoredRewardArrayReplacesTheDefaultOneWhateverItsLength()
    {
        // A two-entry string gives a two-entry array. With no stored string, the array has its
        // default length of 6.
        Host.Start("loadData", ("m_save_PlayTimeReward", "True|False"));
        Assert.Equal(new[] { true, false }, Utils.m_instance.m_save_PlayTimeReward);
        Host.Start("loadData", ("m_saveMaxLevel", 0));
        Assert.Equal(6, Utils.m_instance.m_save_PlayTimeReward.Length);
    }
}
