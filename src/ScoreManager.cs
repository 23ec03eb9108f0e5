/*
 * Holds the static score state for one song and turns timing results into score and feedback.
 * InitGamePlay must run first: it finds the scene's display, sound, navigator and ring components
 * and resets the counters. AddScoreByError rewards a hit by its timing and the current streak, and
 * PlayerMiss breaks the streak. GetMaxScore and CheckRank let the result screen grade totalScore
 * against the best possible score for playingMusicTotalPose poses.
 */
using System;
using UnityEngine;

[Serializable]
public class ScoreManager : MonoBehaviour
{
    /// <summary>
    /// Current streak of hits under 50 ms, reset by PlayerMiss and InitGamePlay.
    /// </summary>
    public static Int32 correctCount = 0;
    public static Int32 totalScore = 0;
    public static Int32 playingMusicID = 0;
    public static Int32 playingMusicTotalPose = 0;
    public static Int32 maxCombo = 0;
    public static Int32 missCount = 0;
    public static Int32 hitCount = 0;
    private static GameObject displayObj;
    private static DisplayStatus displayComp;
    private static GameObject scoreObj;
    private static GUIText scoreComp;
    private static GameObject scoreAddedObj;
    private static DisplayAddedScore scoreAddedComp;
    private static GameObject logicObj;
    private static SoundEffect soundComp;
    private static GameObject navControlObj;
    private static NavigatorControl navControlComp;
    private static RingEffect ringEffectComp;

    public static void InitGamePlay()
    {
        displayObj = GameObject.Find("StatusText");
        displayComp = (DisplayStatus) displayObj.GetComponent("DisplayStatus");
        scoreObj = GameObject.Find("ScoreText");
        scoreComp = (GUIText) scoreObj.GetComponent("GUIText");
        scoreAddedObj = GameObject.Find("ScoreAddedText");
        scoreAddedComp = (DisplayAddedScore) scoreAddedObj.GetComponent("DisplayAddedScore");
        logicObj = GameObject.Find("Logic");
        soundComp = (SoundEffect) logicObj.GetComponent("SoundEffect");
        navControlObj = GameObject.Find("Navigators");
        navControlComp = (NavigatorControl) navControlObj.GetComponent("NavigatorControl");
        ringEffectComp = (RingEffect) GameObject.Find("Active Area").GetComponent("RingEffect");

        correctCount = 0;
        totalScore = 0;
        maxCombo = 0;
        hitCount = 0;
        missCount = 0;
    }

    public static void AddScoreByError(Single errorSec)
    {
        Int32 addingScore;

        MonoBehaviour.print("correctCount = " + correctCount);

        if(errorSec < 0.05f) // 50ms
        {
            correctCount += 1;
            ringEffectComp.Show(2);

            // Points grow with the streak, so the 7th straight precise hit earns 300 and the 21st
            // earns 1500.
            if (correctCount <= 5)
                addingScore = 100;
            else if (correctCount <= 10)
                addingScore = 300;
            else if (correctCount <= 15)
                addingScore = 500;
            else if (correctCount <= 20)
                addingScore = 1000;
            else
                addingScore = 1500;

            // Only the third hit of a streak starts the cheer and the navigators, and PlayerMiss
            // stops the navigators.
            if(correctCount == 3)
            {
                soundComp.PlayCheer();
                navControlComp.Play();
            }

            // Every fifth streak hit shows a larger message: 3 at 5 and 10, 4 at 15 and 20, and 5
            // from 25 on.
            if(correctCount % 5 == 0)
            {
                Int32 fives = correctCount / 5;

                if (fives <= 2)
                    displayComp.Show(3);
                else if(fives <= 4)
                    displayComp.Show(4);
                else
                    displayComp.Show(5);
            }
            else
            {
                displayComp.Show(2);
            }
        }
        else // >= 50ms
        {
            // A late hit still counts as a hit and leaves the streak intact, but it scores
            // nothing.
            ringEffectComp.Show(1);
            displayComp.Show(1);
            addingScore = 0;
        }

        hitCount += 1;
        totalScore += addingScore;
        soundComp.PlayCorrect();

        if(addingScore > 0)
            scoreAddedComp.Show(addingScore);

        scoreComp.text = totalScore.ToString();

        // maxCombo tracks the longest streak of precise hits only.
        if(correctCount > maxCombo)
            maxCombo = correctCount;
    }

    public static void PlayerMiss()
    {
        ringEffectComp.Show(0);
        displayComp.Show(0);
        navControlComp.Stop();
        // The boo plays only when an actual streak was broken.
        if(correctCount > 0)
            soundComp.PlayBoo();
        correctCount = 0;
        missCount += 1;
    }

    public static int GetMaxScore()
    {
        Int32 total = playingMusicTotalPose;
        Int32 maxScore = 0;

        // Adds up the same tiers AddScoreByError pays for an unbroken streak over every pose.
        // Totals are 500, 2000, 4500 and 9500 at 5, 10, 15 and 20 poses, so 12 poses give 2000 +
        // 2*500 = 3000.
        if (total <= 5)
            maxScore = total * 100;
        else if (total <= 10)
            maxScore = 500 + (total - 5) * 300;
        else if (total <= 15)
            maxScore = 2000 + (total - 10) * 500;
        else if (total <= 20)
            maxScore = 4500 + (total - 15) * 1000;
        else
            maxScore = 9500 + (total - 20) * 1500;

        MonoBehaviour.print("CheckMaxScore: maxScore = " + maxScore);
        return maxScore;
    }

    public static int CheckRank(Single score, Single maxScore)
    {
        // A score of 3000 out of 4000 is 75 percent, which gives rank 5. A score of 0 against a
        // maximum of 0 gives NaN, which fails every test and yields rank 0.
        Single percent = score / maxScore * 100;
        Int32 rank = 0;

        if(percent > 65f)
            rank = 5;
        else if(percent > 40f)
            rank = 4;
        else if(percent > 20f)
            rank = 3;
        else if(percent > 10f)
            rank = 2;
        else if(percent > 0f)
            rank = 1;
        else
            rank = 0;

        return rank;
    }
}
