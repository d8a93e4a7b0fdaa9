/*
 * Calls game classes directly inside the test process. It checks the value behaviour of IVector2,
 * the ad cadence of PlayHavenControl, and mission rotation and rewards through PlayerPrefs. The
 * PLAYERPREFS variable points at a new temp file each time xUnit builds an instance, which it does
 * once per test.
 */
using UnityEngine;
using Xunit;

// In-process tests of the rules that the jobs rest on; they share the engine's static state, so
// they run one at a time.
[Collection("engine")]
public class RulesTests
{
    public RulesTests()
    {
        System.Environment.SetEnvironmentVariable("PLAYERPREFS", System.IO.Path.GetTempFileName());
    }

    [Fact]
    public void IVector2ZeroCloneEqualsAndText()
    {
        // Changing the copy taken from zero leaves IVector2.zero.x at 0.
        IVector2 zero = IVector2.zero;
        zero.x = 5;
        Assert.Equal(0, IVector2.zero.x);
        IVector2 v = new IVector2(3, -4);
        // Clone gives an independent value, so changing its y leaves v as (3, -4).
        IVector2 copy = v.Clone();
        copy.y = 7;
        Assert.True(v.Equals(new IVector2(3, -4)));
        Assert.False(v.Equals(copy));
        Assert.Equal("at (3,-4)", "at " + v);
    }

    [Fact]
    public void PlayHavenCadence()
    {
        string ready = "";
        // Over menu counts 1 to 16, ads are ready on 2, 5 and 8, then on 12 and 15.
        for (PlayHavenControl.numberOfMenuShowen = 1; PlayHavenControl.numberOfMenuShowen <= 16; PlayHavenControl.numberOfMenuShowen++)
            if (PlayHavenControl.isCommercialReddy()) ready += PlayHavenControl.numberOfMenuShowen + " ";
        Assert.Equal("2 5 8 12 15 ", ready);
    }

    [Fact]
    public void MissionTypesRequirementsRewardsAndNextMission()
    {
        Mission.TypeOfMission[] types = new Mission.TypeOfMission[4];
        // Each constructor call sets the static typeofMission, which gives kills, meters, hits and
        // buildings for levels 0 to 3.
        for (int level = 0; level < 4; level++)
        {
            new Mission(level);
            types[level] = Mission.typeofMission;
        }
        Assert.Equal(new[] { Mission.TypeOfMission.kills, Mission.TypeOfMission.meters, Mission.TypeOfMission.hits, Mission.TypeOfMission.buildings }, types);
        Mission mission = new Mission(0);
        Assert.Equal("50", mission.getRewardDesc());
        // The kills mission needs 10. Reaching it pays 50 (10 to 60 coins) and saves levelMission
        // 1.
        PlayerPrefs.SetInt("coins", 10);
        Assert.False(mission.isKillsCompleted(9));
        Assert.False(mission.isOneMissionComplted);
        Assert.True(mission.isKillsCompleted(10));
        Assert.True(mission.isOneMissionComplted);
        Assert.Equal(60, PlayerPrefs.GetInt("coins", 0));
        Assert.Equal(1, PlayerPrefs.GetInt("levelMission", 0));
        Assert.Equal("Kill over 1o enemies\nin a game", mission.getMissionCompleted());
        // The same object then holds the meters mission, which needs 300 and pays 60 (60 to 120),
        // and levelMission becomes 2.
        Assert.Equal("Reach over 3oo meters", mission.getMission());
        Assert.False(mission.isMetersCompleted(299));
        Assert.True(mission.isMetersCompleted(300));
        Assert.Equal(120, PlayerPrefs.GetInt("coins", 0));
        Assert.Equal(2, PlayerPrefs.GetInt("levelMission", 0));
    }
}
