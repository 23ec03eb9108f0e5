/*
 * Checks the result scene: counting up hits, combo and score, the stars, saving the best score and
 * rank, set unlocks and achievements from five-star stages, and where the menu button leads. Tests
 * either play stage 1 with keys or set ScoreManager's static fields and load result directly, then
 * check DataManager records, SavedFile and the lines in Output.
 */
using UnityEngine;
using Xunit;

public class ResultTests : GameTest
{
    /// <summary>
    /// The product IDs are also DataManager record keys, where 1 means bought.
    /// </summary>
    private const string Set2 = "th.co.dralano.gesturedance.set2";
    private const string Set3 = "th.co.dralano.gesturedance.set3";

    /// <summary>
    /// The result of a stage 1 whose eight poses were all hit perfectly.
    /// </summary>
    private void PerfectStage1Result()
    {
        ScoreManager.playingMusicID = 0;
        ScoreManager.playingMusicTotalPose = 8;
        // 1400 is the total for eight perfect poses in stage 1, which the played test also
        // reaches.
        ScoreManager.totalScore = 1400;
        Load("result");
    }

    [Fact]
    public void Results_CountUpToTheStarsSaveTheBestScoreAndGoToTheAdsWhileASetIsLocked()
    {
        ToStage1();
        host.Wait(3);
        Poses("Alpha1", "Alpha2", "UpArrow", "DownArrow", "LeftArrow", "RightArrow", "Alpha1", "Alpha2");
        WaitFor("result");
        // At 1.1 s the hits are counted up but the score is still hidden; the score and combo
        // follow by 4.1 s, and the stars and menu by 9.1 s.
        host.Wait(1.1f);
        Assert.Equal("8", Get<GUIText>("HitText").text);
        Assert.False(Get<GUIText>("ScoreText").enabled);
        host.Wait(3);
        Assert.Equal("1400", Get<GUIText>("ScoreText").text);
        Assert.Equal("8", Get<GUIText>("ComboText").text);
        Assert.False(Get<GUITexture>("MenuButton").enabled);

        host.Wait(5);
        Assert.Equal("star5", TextureOf("Rank"));
        Assert.True(Get<GUITexture>("MenuButton").enabled);
        Assert.Contains("stage1\t1400", SavedFile);
        Assert.Contains("stage1Rank\t5", SavedFile);
        Assert.Contains("totalPlay\t1", SavedFile);
        Assert.Contains("achievement: th.co.dralano.gesturedance.thefirststep", Output);
        host.Tap("MenuButton");
        // With sets 2 and 3 not bought, the menu leads to the ads demo.
        WaitFor("ads");
    }

    [Fact]
    public void RankZero_ShowsNoStarsKeepsTheBestScoreAndBoughtSetsGoToSelection()
    {
        DataManager.Record(Set2, 1);
        DataManager.Record(Set3, 1);
        DataManager.Record("stage1", 900);
        ScoreManager.playingMusicID = 0;
        ScoreManager.playingMusicTotalPose = 8;
        ScoreManager.totalScore = 0;
        Load("result");
        // A score of 0 brings the menu up by 4.1 s, keeps the stored best of 900, and, with both
        // sets bought, the menu goes to selection.
        host.Wait(4.1f);
        Assert.True(Get<GUITexture>("MenuButton").enabled);
        host.Wait(6);
        Assert.Equal("star0", TextureOf("Rank"));
        Assert.Equal(900, DataManager.ReadRecord("stage1"));
        host.Tap("MenuButton");
        WaitFor("selection");
    }

    [Theory]
    [InlineData(2, 0, 0)]
    [InlineData(3, 1, 0)]
    [InlineData(6, 1, 1)]
    [InlineData(9, 1, 1)]
    public void FiveStarStages_UnlockSetsAndEarnAchievements(int fiveStarStages, int set2, int set3)
    {
        // Marks stages 1 to N as five-star before the result loads: 3 unlocks set 2, 6 unlocks set
        // 3 as well, and the starlet and dancingstar achievements come only at exactly 3 and 9.
        for (int stage = 1; stage <= fiveStarStages; stage++) DataManager.Record("stage" + stage + "Rank", 5);
        ScoreManager.playingMusicID = 0;
        ScoreManager.playingMusicTotalPose = 8;
        ScoreManager.totalScore = 0;
        Load("result");
        Assert.Equal(set2, DataManager.ReadRecord(Set2));
        Assert.Equal(set3, DataManager.ReadRecord(Set3));
        Assert.Equal(fiveStarStages == 3, Output.Contains("starlet"));
        Assert.Equal(fiveStarStages == 9, Output.Contains("dancingstar"));
    }

    [Fact]
    public void Achievements_AreReportedOnceAndPostedWhenSignedIn()
    {
        SignIn();
        PerfectStage1Result();
        // The first perfect result reports three achievements and posts each once; a second
        // changes neither count, only totalPlay.
        Assert.Equal(3, Count("achievement: "));
        Assert.Equal(1, Count("I have completed The First Step"));
        Assert.Equal(1, Count("I have completed Stage Master"));
        Assert.Equal(1, Count("I have completed Perfectionist"));

        PerfectStage1Result();
        Assert.Equal(3, Count("achievement: "));
        Assert.Equal(2, DataManager.ReadRecord("totalPlay"));
    }

    [Fact]
    public void Screenshot_IsPostedOnlyWhenSignedIn()
    {
        Assert.False(FacebookGD.PostScreenshot());
        SignIn();
        Assert.True(FacebookGD.PostScreenshot());
        Assert.Matches("image of [1-9][0-9]* bytes posted: This is my dance", Output);
    }
}
