/*
 * Runs the result screen after a song. Start slides the board in, computes the star rank from
 * ScoreManager's totals, and updates the play count and the stage's best score and rank in
 * DataManager before checking unlocks and achievements. Update then plays a timed reveal, one
 * stage per second: it shows the hit, miss, combo and score values, then stars up to the earned
 * rank, and enables the menu button with the last earned star. The step counter and the timer
 * together make each stage run once and in order.
 */
using System;
using UnityEngine;

[Serializable]
public class ResultLogic : MonoBehaviour
{
    public GameObject boardObj;
    public GameObject popStar;
    public GameObject rankObj;
    public GameObject menuBtn;
    public Texture2D star1;
    public Texture2D star2;
    public Texture2D star3;
    public Texture2D star4;
    public Texture2D star5;
    public AudioClip cheer0;
    public AudioClip cheer1;
    public AudioClip cheer2;
    public AudioClip cheer3;
    public AudioClip cheer4;
    public AudioClip cheer5;
    public AudioClip ping;

    // Private
    private Single timer = 0F;
    /// <summary>
    /// Index of the next reveal stage. A stage needs both its time mark and a matching step, so a
    /// long frame delays the next stage but never skips one.
    /// </summary>
    private Int32 step = 0;
    private Single popStarPosX = 0.8F;
    private GUITexture rankComp;
    private GUITexture menuComp;
    private ChangeToScene menuChangeScene;
    private Int32 rank = 0;
    /// <summary>
    /// Cleared once the earned rank's star is shown, which stops all later star stages.
    /// </summary>
    private Boolean showMoreStar = true;

    // Functions

    public virtual void Start()
    {
        iTween.MoveTo(boardObj, iTween.Hash("position", new Vector3(0.45F, 0.05F, 0), "time", 1, "easetype", "easeOutQuad"));
        iTween.FadeTo(rankObj, iTween.Hash("alpha", 1, "time", 3, "easetype", "easeOutQuad", "delay", 1));
        this.rankComp = (GUITexture)rankObj.GetComponent("GUITexture");
        this.menuComp = (GUITexture)menuBtn.GetComponent("GUITexture");
        this.menuChangeScene = (ChangeToScene)menuBtn.GetComponent("ChangeToScene");

        // If either of these two unlock records is still 0, the menu button leads to the ads
        // scene.
        if (DataManager.ReadRecord("th.co.dralano.gesturedance.set2") == 0 || DataManager.ReadRecord("th.co.dralano.gesturedance.set3") == 0)
        {
            LoadScreen menuLoadScreenComp = (LoadScreen)GameObject.Find("MenuButton").GetComponent("LoadScreen");
            menuLoadScreenComp.nextScene = "ads";
        }

        // Gives a rank from 0 to 5 based on the percentage of this song's maximum score.
        rank = ScoreManager.CheckRank(ScoreManager.totalScore, ScoreManager.GetMaxScore());

        DataManager.Record("totalPlay", DataManager.ReadRecord("totalPlay") + 1);

        // Stage keys use the 1-based song index, so playingMusicID 0 writes stage1 and stage1Rank.
        // Both are written only when the score beats the stored one, so the stored rank always
        // belongs to the best score.
        if(DataManager.ReadRecord("stage" + (ScoreManager.playingMusicID + 1)) < ScoreManager.totalScore)
        {
            DataManager.Record("stage" + (ScoreManager.playingMusicID + 1), ScoreManager.totalScore);
            DataManager.Record("stage" + (ScoreManager.playingMusicID + 1) + "Rank", rank);
            DataManager.SaveData();
        }

        // Runs after the record update, so the counts below include this play's result.
        ReportToGameCenter();
    }

    public virtual void ReportToGameCenter()
    {
        Int32 i;

        // Total score
        Int32 totalStageScore = 0;
        for(i = 1; i <= 9; i++)
        {
            totalStageScore += DataManager.ReadRecord("stage" + i);
        }

        // Count result
        Int32 fiveStarRank = 0;
        // Counts how many of the nine stages have a stored best rank of 5.
        for(i = 1; i <= 9; i++)
        {
            if(DataManager.ReadRecord("stage" + i + "Rank") == 5)
            {
                fiveStarRank += 1;
            }
        }

        // Create New Song!
        if(fiveStarRank >= 3)
        {
            // Three five-star stages set the first unlock record and six set the second, and they
            // are rewritten on every later result screen.
            DataManager.Record("th.co.dralano.gesturedance.set2", 1);
            DataManager.SaveData();
        }

        if(fiveStarRank >= 6)
        {
            DataManager.Record("th.co.dralano.gesturedance.set3", 1);
            DataManager.SaveData();
        }

        // The First Step
        String achievementId = "th.co.dralano.gesturedance.thefirststep";

        // Each achievement is reported once: a stored flag under its own ID blocks repeats, and it
        // goes to Game Center and FacebookGD with its own number. This one needs totalPlay to be
        // 1, which holds only on the first play since Start has already incremented it.
        if(DataManager.ReadRecord("totalPlay") == 1 && DataManager.ReadRecord(achievementId) == 0)
        {
            GameCenter.ReportAchievement(achievementId);
            DataManager.Record(achievementId, 1);
            FacebookGD.PostAchievement(1);
        }

        // Stage Master
        achievementId = "th.co.dralano.gesturedance.stagemaster";

        // This check and the later Starlet and Dancing Star checks use equality, so they fire only
        // when the five-star count is exactly 1, 3 or 9.
        if(fiveStarRank == 1 && DataManager.ReadRecord(achievementId) == 0)
        {
            GameCenter.ReportAchievement(achievementId);
            DataManager.Record(achievementId, 1);
            FacebookGD.PostAchievement(2);
        }

        // Perfectionist
        achievementId = "th.co.dralano.gesturedance.perfectionist";

        // Needs a score at least equal to the computed maximum for this song.
        if(ScoreManager.totalScore >= ScoreManager.GetMaxScore() && DataManager.ReadRecord(achievementId) == 0)
        {
            GameCenter.ReportAchievement(achievementId);
            DataManager.Record(achievementId, 1);
            FacebookGD.PostAchievement(3);
        }

        // Starlet
        achievementId = "th.co.dralano.gesturedance.starlet";

        if(fiveStarRank == 3 && DataManager.ReadRecord(achievementId) == 0)
        {
            GameCenter.ReportAchievement(achievementId);
            DataManager.Record(achievementId, 1);
            FacebookGD.PostAchievement(4);
        }

        // Dancing Star
        achievementId = "th.co.dralano.gesturedance.dancingstar";

        if(fiveStarRank == 9 && DataManager.ReadRecord(achievementId) == 0)
        {
            GameCenter.ReportAchievement(achievementId);
            DataManager.Record(achievementId, 1);
            FacebookGD.PostAchievement(5);
        }

        // Saves the achievement flags written above.
        DataManager.SaveData();
    }

    public virtual void Update()
    {
        // Stages 0 to 3, at seconds 1 to 4, each pop a star effect at x 0.8 and reveal one value:
        // hits, misses, best combo, then total score.
        if (timer > 1 && step == 0)
        {
            GameObject.Instantiate(popStar, new Vector3(popStarPosX, 0.47f, 2), Quaternion.identity);
            GameObject hitTextObj = GameObject.Find("HitText");
            GUIText hitTextComp = (GUIText)hitTextObj.GetComponent("GUIText");
            hitTextObj.transform.position = new Vector3(0.8F, 0.46F, 1);
            hitTextComp.text = ScoreManager.hitCount.ToString();
            hitTextComp.enabled = true;
            step += 1;
        }
        else if(timer > 2 && step == 1)
        {
            GameObject.Instantiate(popStar, new Vector3(popStarPosX, 0.37f, 2), Quaternion.identity);
            GameObject missTextObj = GameObject.Find("MissText");
            GUIText missTextComp = (GUIText)missTextObj.GetComponent("GUIText");
            missTextObj.transform.position = new Vector3(0.8F, 0.37F, 1);
            missTextComp.text = ScoreManager.missCount.ToString();
            missTextComp.enabled = true;
            step += 1;
        }
        else if(timer > 3 && step == 2)
        {
            GameObject.Instantiate(popStar, new Vector3(popStarPosX, 0.27f, 2), Quaternion.identity);
            GameObject comboTextObj = GameObject.Find("ComboText");
            GUIText comboTextComp = (GUIText)comboTextObj.GetComponent("GUIText");
            comboTextObj.transform.position = new Vector3(0.8F, 0.28F, 1);
            comboTextComp.text = ScoreManager.maxCombo.ToString();
            comboTextComp.enabled = true;
            step += 1;
        }
        else if(timer > 4 && step == 3)
        {
            GameObject.Instantiate(popStar, new Vector3(popStarPosX, 0.18f, 2), Quaternion.identity);
            GameObject scoreTextObj = GameObject.Find("ScoreText");
            GUIText scoreTextComp = (GUIText)scoreTextObj.GetComponent("GUIText");
            scoreTextObj.transform.position = new Vector3(0.8F, 0.19F, 1);
            scoreTextComp.text = ScoreManager.totalScore.ToString();
            scoreTextComp.enabled = true;

            // Rank 0 ends the reveal here, with no stars and the lowest cheer.
            if (rank == 0)
            {
                showMoreStar = false;
                this.ActiveMenuButton();
                audio.PlayOneShot(cheer0);
            }

            step += 1;
        }
        else if(timer > 5 && step == 4 && showMoreStar)
        {
            // From second 5, each stage shows the next star with a ping. When the stage's star
            // count equals the rank, it also enables the menu and plays that rank's cheer. For
            // rank 2, star1 appears at 5 s, star2 with cheer2 at 6 s, and nothing after.
            if (rank == 1)
            {
                showMoreStar = false;
                this.ActiveMenuButton();
                audio.PlayOneShot(cheer1);
            }

            rankComp.texture = star1;
            audio.PlayOneShot(ping);
            step += 1;
        }
        else if(timer > 6 && step == 5 && showMoreStar)
        {
            if (rank == 2)
            {
                showMoreStar = false;
                this.ActiveMenuButton();
                audio.PlayOneShot(cheer2);
            }

            rankComp.texture = star2;
            audio.PlayOneShot(ping);
            step += 1;
        }
        else if (timer > 7 && step == 6 && showMoreStar)
        {
            if (rank == 3)
            {
                showMoreStar = false;
                this.ActiveMenuButton();
                audio.PlayOneShot(cheer3);
            }

            rankComp.texture = star3;
            audio.PlayOneShot(ping);
            step += 1;
        }
        else if (timer > 8 && step == 7 && showMoreStar)
        {
            if (rank == 4)
            {
                showMoreStar = false;
                this.ActiveMenuButton();
                audio.PlayOneShot(cheer4);
            }

            rankComp.texture = star4;
            audio.PlayOneShot(ping);
            step += 1;
        }
        else if (timer > 9 && step == 8 && showMoreStar)
        {
            // Reached only for rank 5, because every lower rank has already cleared showMoreStar.
            ActiveMenuButton();
            audio.PlayOneShot(cheer5);
            rankComp.texture = star5;
            audio.PlayOneShot(ping);
            step += 1;
        }

        // Added after the checks, so the first frame sees a timer of 0.
        timer += Time.deltaTime;
    }

    /// <summary>
    /// The menu button stays hidden and its scene change inactive until the reveal finishes.
    /// </summary>
    public virtual void ActiveMenuButton()
    {
        this.menuComp.enabled = true;
        this.menuChangeScene.enabled = true;
    }
}
