/*
 * Time tests for the daily play-time counter and life regeneration, seeded relative to the real
 * clock. The now helper converts ticks to seconds with Utils.TickToSec, so now - 100 means 100
 * seconds ago for m_saveAddHpCgTime.
 */
using System;
using Xunit;

public class TimeTests
{
    static int now { get { return Utils.TickToSec(DateTime.Now.Ticks); } }

    [Fact]
    public void TheDaysPlayTimeGrowsAndANewDayResetsItWithItsRewards()
    {
        Host.Start("loadData", ("m_save_playTime", 500f), ("m_save_PlayTimeReward", "True|True|False|False|False|False"));
        Host.Wait(2);
        // On the same day, two seconds of waiting adds about 2 to the 500 s counter, and the
        // claimed tier stays claimed.
        Assert.InRange(Utils.m_instance.m_save_playTime, 501.9f, 502.1f);
        Assert.True(Utils.m_instance.m_save_PlayTimeReward[0]);

        // Days are counted in whole days of ticks. A stored curDay from a month earlier makes
        // loadData reset the counter, the claim index and every reward flag, and store today.
        int today = (int)(DateTime.Now.Ticks / TimeSpan.TicksPerDay);
        int sameDateLastMonth = (int)(DateTime.Now.AddMonths(-1).Ticks / TimeSpan.TicksPerDay);
        Host.Start("loadData", ("m_save_curDay", sameDateLastMonth), ("m_save_playTime", 500f), ("m_save_curGetRewardId", 2),
            ("m_save_PlayTimeReward", "True|True|False|False|False|False"));
        Assert.True(Utils.m_instance.m_save_playTime < 1);
        Assert.Equal(0, Utils.m_instance.m_save_curGetRewardId);
        Assert.All(Utils.m_instance.m_save_PlayTimeReward, Assert.False);
        Assert.Equal(today, Utils.m_instance.m_save_curDay);
    }

    [Fact]
    public void ALifeComesBackEvery600SecondsAndMoreWhenOverdue()
    {
        // A last regeneration 100 s ago adds no life and leaves about 500 s (600 − 100) until the
        // next one.
        Host.Start("loadData", ("m_save_hpData", 3), ("m_saveAddHpCgTime", now - 100));
        Assert.Equal(3, Utils.m_instance.m_save_hpData);
        Assert.InRange(Utils.m_instance.curCGTime, 499, 501);

        // 1300 s is two full 600 s periods plus 100 s, so lives go from 3 to 5 and the countdown
        // again shows about 500 s.
        Host.Start("loadData", ("m_save_hpData", 3), ("m_saveAddHpCgTime", now - 1300));
        Assert.Equal(5, Utils.m_instance.m_save_hpData);
        Assert.InRange(Utils.m_instance.curCGTime, 499, 501);
    }

    [Fact]
    public void LivesNeverPassTheCapButTheTimerStillResets()
    {
        // 3000 s is five periods, but starting from 9 the count stops at data.MAXHP.
        Host.Start("loadData", ("m_save_hpData", 9), ("m_saveAddHpCgTime", now - 3000));
        Assert.Equal(data.MAXHP, Utils.m_instance.m_save_hpData);

        // A stored count of 12 is left unchanged. The 700 s elapsed (one period plus 100) still
        // resets the countdown to about 500 s.
        Host.Start("loadData", ("m_save_hpData", 12), ("m_saveAddHpCgTime", now - 700));
        Assert.Equal(12, Utils.m_instance.m_save_hpData);
        Assert.InRange(Utils.m_instance.curCGTime, 499, 501);
    }
}
