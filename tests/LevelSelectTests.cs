/*
 * Checks which level-select buttons the saved stage counts unlock, and which glaive colors and
 * achievement they grant. Open stores the three counts and builds a five-stage scene with six
 * level buttons and a Next button, all disabled. It returns one digit per button, 1 for
 * interactable, in order Level0 to Level5, then Next.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelSelectTests : EngineTest
{
    private static string Open(int winter, int normal, int neon)
    {
        SaveManager.SetInt("unlockedStagesWinter", winter);
        SaveManager.SetInt("unlockedStages", normal);
        SaveManager.SetInt("unlockedStagesNeon", neon);
        Engine.RegisterScene("Select", () =>
        {
            var go = new GameObject("Levels");
            go.SetActive(false);
            var m = go.AddComponent<UnlockedLevelsManager>();
            m.levelsNoForButtons = 8;
            m.startStageNumber = 1;
            m.maxStageNumber = m.allLevelNum = 5;
            m.nextButton = new GameObject("Next", typeof(Button));
            for (var i = 0; i < 6; i++) new GameObject("Level" + i, typeof(Button));
            foreach (var b in Object.FindObjectsOfType<Button>()) b.interactable = false;
            new GameObject("AchievementsManager", typeof(AchievementsManager));
            go.SetActive(true);
        });
        SceneManager.LoadScene("Select");
        Engine.Step();
        return string.Concat(Enumerable.Range(0, 6).Select(i => "Level" + i).Append("Next").Select(n => GameObject.Find(n).GetComponent<Button>().interactable ? 1 : 0));
    }

    [Fact]
    public void UnlockedStagesAndGlaives()
    {
        // Normal progress of 3 enables Level1 to Level3, while Level0 and Next stay off.
        Assert.Equal("0111000", Open(20, 3, 30));
        Assert.Equal(new[] { 1, 1, 0 }, new[] { 3, 4, 5 }.Select(i => SaveManager.Get("UnlockedGlaive" + i, 0)));
    }

    [Fact]
    public void ClampsNextButtonAndAllColors()
    {
        // With nothing unlocked, Level1 is still open.
        Assert.Equal("0100000", Open(0, 0, 0));

        foreach (var i in new[] { 1, 2, 8 }) SaveManager.SetInt("UnlockedGlaive" + i, 1);
        // A count of 9 is held to the five stages, which enables Level1 to Level5 and Next; with
        // glaives 1, 2 and 8 stored first, the counts complete the set for the AllColorGlaive
        // achievement.
        Assert.Equal("0111111", Open(60, 9, 60));
        Assert.True(AchievementsManager.Instance.AllColorGlaive);
        Assert.True(Steamworks.SteamUserStats.GetAchievement("AllColorGlaive", out var done) && done);
    }
}
