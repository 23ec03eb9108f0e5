/*
 * Plays stage scenes with key presses and waits, and calls ScoreManager directly, to check when
 * guides appear, how a pose is judged by key and timing, how scores, streaks and the maximum score
 * grow, pausing and exiting, the demo, and the rank boundaries. Output lines such as play:, pause:
 * and sound: record what the music and sound calls did.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StageTests : GameTest
{
    /// <summary>
    /// The state with the highest weight counts as the clip showing; First throws if the dancer has
    /// no states.
    /// </summary>
    private static string TopAnimation(string dancer)
    {
        return Get<Animation>(dancer).Cast<AnimationState>().OrderByDescending(s => s.weight).First().name;
    }

    [Fact]
    public void DancingAStage_JudgesPosesScoresAndEndsAtTheResult()
    {
        // The music starts by 1.4 s; the first guide, pose1, appears between 1.4 and 1.6 s.
        ToStage1();
        host.Wait(1.4f);
        Assert.Contains("play: song1", Output);
        Assert.Null(GameObject.Find("ActionGuide(Clone)"));
        host.Wait(0.2f);
        Assert.Equal("pose1", TextureOf("ActionGuide(Clone)"));

        host.Wait(1.4f);
        // The key lands at 3.0 s, on stage 1's first pose: a perfect hit scores +100 and shows the
        // hit, active1, good and ring textures.
        host.Key("Alpha1");
        host.Wait(0.1f);
        Assert.Equal("hit", TextureOf("ActionGuide(Clone)"));
        Assert.Equal("active1", TextureOf("Active Area"));
        Assert.Equal("good", TextureOf("StatusText"));
        Assert.Equal("+100", Get<GUIText>("ScoreAddedText").text);
        Assert.NotNull(GameObject.Find("RingGood(Clone)"));
        Assert.True(Get<GUITexture>("IntroEffect").color.a > 0);
        // Brings the clock to two frames short of 5 s before the next poses.
        host.Wait(1.9f - 2 * Host.FrameTime);
        Poses("Alpha2", null, "Alpha1");
        Assert.Equal("200", Get<GUIText>("ScoreText").text);
        Assert.Equal(2, ScoreManager.missCount);
        // Two misses play the boo sound only once, and the dancer falls back to idle.
        Assert.Equal(1, Count("sound: boo"));
        Assert.Equal("idle", TopAnimation("Dancer"));
        Assert.Equal(1, Player.LiveObjects.Count(o => o.name == "ActionGuide(Clone)"));

        // After LeftArrow and RightArrow both dancers show dance3; six hits of 100 each give 600,
        // with a best streak of 4.
        Poses("LeftArrow", "RightArrow");
        Assert.Equal("dance3", TopAnimation("Dancer"));
        Assert.Equal("dance3", TopAnimation("Helper"));
        Poses("Alpha1", "Alpha2");
        Assert.Equal("600", Get<GUIText>("ScoreText").text);
        Assert.Equal(6, ScoreManager.hitCount);
        Assert.Equal(4, ScoreManager.maxCombo);
        WaitFor("result");
    }

    [Fact]
    public void PauseFreezesTheDanceAndMusic_ExitGoesToTheResult()
    {
        ToStage1();
        host.Wait(1);
        host.Key("Alpha7");
        // Alpha7 pauses by setting timeScale to 0, so the 5 s wait brings no guide; Alpha8 resumes
        // and plays the song again.
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("pause: song1", Output);
        host.Wait(5);
        Assert.Null(GameObject.Find("ActionGuide(Clone)"));

        host.Key("Alpha1");
        host.Key("Alpha8");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(2, Count("play: song1"));
        host.Wait(0.6f);
        Assert.NotNull(GameObject.Find("ActionGuide(Clone)"));

        host.Key("Alpha7");
        host.Tap("ExitBtn");
        // Exiting while paused sets timeScale back to 1 and reaches the result after 1.1 s.
        Assert.Equal(1, Time.timeScale);
        host.Wait(1.1f);
        Assert.Equal("result", Scenes.Current);
    }

    [Fact]
    public void DemoDance_CountsEveryPoseAsPerfectAndReturnsToSelection()
    {
        Load("ads");
        host.Wait(19);
        // The demo scores all eight poses as perfect hits, 1400, the same as a perfect play of
        // stage 1.
        Assert.Equal(8, ScoreManager.hitCount);
        Assert.Equal(1400, ScoreManager.totalScore);
        WaitFor("selection");
    }

    /// <summary>
    /// Stage 1's first pose is 1 (key Alpha1) at 3 s; its window is 0.5 s either side.
    /// </summary>
    [Theory]
    [InlineData(0.45f, "Alpha1", 1, 100)]
    [InlineData(-0.6f, "Alpha1", 1, 0)]
    [InlineData(-1.2f, "Alpha1", 0, 0)]
    [InlineData(0.55f, "Alpha1", 0, 0)]
    [InlineData(0, "Alpha2", 0, 0)]
    public void FirstPose_IsJudgedByKeyAndTime(float offset, string key, int hits, int score)
    {
        Load("stage1");
        // The key comes offset seconds from 3 s, and every row ends at 4 s. A key 0.45 s late
        // scores 100, and 0.6 s early counts a hit worth 0. A key 1.2 s early or 0.55 s late, or
        // the wrong key, counts a miss.
        host.Wait(3 + offset);
        host.Key(key);
        host.Wait(1 - offset);
        Assert.Equal(hits, ScoreManager.hitCount);
        Assert.Equal(1 - hits, ScoreManager.missCount);
        Assert.Equal(score, ScoreManager.totalScore);
    }

    [Fact]
    public void PerfectStreaks_ClimbTheScoreTiersThatMaxScoreCounts()
    {
        Load("stage1");
        for (int poses = 1; poses <= 21; poses++)
        {
            // Each step adds a perfect hit and sets the pose count to match, so the total must
            // equal GetMaxScore; at a streak of 3, Navigator1 shows.
            ScoreManager.AddScoreByError(0);
            ScoreManager.playingMusicTotalPose = poses;
            Assert.Equal(ScoreManager.GetMaxScore(), ScoreManager.totalScore);
            if (poses == 3) Assert.True(GameObject.Find("Navigators/Navigator1").renderer.enabled);
        }
        Assert.Equal(11000, ScoreManager.totalScore);
        Assert.Equal("11000", Get<GUIText>("ScoreText").text);
        // 21 perfect poses give 11000, 20 give 9500 and 10 give 2000.
        ScoreManager.playingMusicTotalPose = 20;
        Assert.Equal(9500, ScoreManager.GetMaxScore());
        ScoreManager.playingMusicTotalPose = 10;
        Assert.Equal(2000, ScoreManager.GetMaxScore());
    }

    [Fact]
    public void LateHitsScoreNothing_MissesBreakTheStreak()
    {
        Load("stage1");
        // An error of 0.049 scores 100 but 0.05 scores nothing; both count as hits, yet
        // correctCount stays 1.
        ScoreManager.AddScoreByError(0.049f);
        ScoreManager.AddScoreByError(0.05f);
        Assert.Equal(100, ScoreManager.totalScore);
        Assert.Equal(1, ScoreManager.correctCount);
        Assert.Equal(2, ScoreManager.hitCount);

        // Two misses reset correctCount, leave maxCombo at 1, play boo once and hide Navigator1.
        ScoreManager.PlayerMiss();
        ScoreManager.PlayerMiss();
        Assert.Equal(0, ScoreManager.correctCount);
        Assert.Equal(2, ScoreManager.missCount);
        Assert.Equal(1, ScoreManager.maxCombo);
        Assert.Equal(1, Count("sound: boo"));
        Assert.False(GameObject.Find("Navigators/Navigator1").renderer.enabled);
    }

    [Theory]
    [InlineData(66, 5)]
    [InlineData(65, 4)]
    [InlineData(40, 3)]
    [InlineData(20, 2)]
    [InlineData(10, 1)]
    [InlineData(0, 0)]
    public void Rank_StepsDownAtEachBoundary(float score, int rank)
    {
        // With a maximum of 100, each row sits on a boundary: 66 gives 5 stars, 65 only 4, and 40,
        // 20, 10 and 0 give 3 down to 0.
        Assert.Equal(rank, ScoreManager.CheckRank(score, 100));
    }
}
