/*
 * Checks the selection scene through taps: choosing sets and songs, the lockout while the song
 * buttons slide, the how-to box before a stage, and buying locked sets through the purchase box.
 * Records put in DataManager before the scene loads give the bought sets and saved scores.
 * Payment.AnswerNextPayment picks the store's answer for the next purchase, and a purchase with no
 * answer set comes back unpaid.
 */
using UnityEngine;
using Xunit;

public class SelectionTests : GameTest
{
    private const string Set2 = "th.co.dralano.gesturedance.set2";
    private const string Set3 = "th.co.dralano.gesturedance.set3";

    [Fact]
    public void ChoosingASong_ShowsItsInfoBestScoreAndRank()
    {
        DataManager.Record(Set2, 1);
        DataManager.Record("stage5", 1234);
        DataManager.Record("stage5Rank", 3);
        // Starts from the title: after 6 s the start button leads to selection.
        host.Wait(6);
        host.Tap("StartBtn");
        WaitFor("selection");
        // A tap on Set2 just after the scene loads is ignored: no purchase box opens, and set 1
        // and song 1 stay highlighted.
        host.Tap("Set2");
        Assert.Null(GameObject.Find("PurchaseBox"));
        Assert.Equal("set1_selected", TextureOf("Set1"));
        Assert.Equal("song1_selected", TextureOf("Song1"));
        host.Wait(2.1f);
        // After the slide, Set2 and its second song, Song5 (songID 4), make stage5 the next scene
        // and show its saved score and rank.
        host.Tap("Set2");
        host.Wait(2.1f);
        host.Tap("Song5");

        Assert.Equal("Pop", Get<GUIText>("GenreText").text);
        Assert.Equal("126", Get<GUIText>("BPMText").text);
        Assert.Equal("1234", Get<GUIText>("ScoreText").text);
        Assert.Equal("rank3", TextureOf("RankGUI"));
        Assert.Equal("song5_selected", TextureOf("Song5"));
        Assert.Equal("stage5", Get<LoadScreen>("Logic").nextScene);
    }

    [Fact]
    public void SetButtons_AreLockedOutWhileTheSetsSwap()
    {
        DataManager.Record(Set2, 1);
        DataManager.Record(Set3, 1);
        ToSelection();
        host.Tap("Set2");
        // At 1.9 s the swap to set 2 is still running and the Set3 tap is ignored; at 2.1 s a new
        // tap is taken, and after the slide Song7 is at x 0.01 and Song4 back at -0.6.
        host.Wait(1.9f);
        host.Tap("Set3");
        Assert.Equal("set2_selected", TextureOf("Set2"));
        Assert.Equal("song4_selected", TextureOf("Song4"));

        host.Wait(0.2f);
        host.Tap("Set3");
        host.Wait(2.1f);
        Assert.Equal("set3_selected", TextureOf("Set3"));
        Assert.Equal("Latin", Get<GUIText>("GenreText").text);
        Assert.Equal(0.01f, GameObject.Find("Song7").transform.position.x, 3);
        Assert.Equal(-0.6f, GameObject.Find("Song4").transform.position.x, 3);
    }

    [Fact]
    public void Dance_WithTheHowToUnset_OpensTheBoxWhoseOkGoesToTheStageAndSaves()
    {
        ToSelection();
        host.Tap("DanceBtn");
        Assert.NotNull(GameObject.Find("HowToBox(Clone)"));
        // While the box is open the dance button is disabled; ticking the toggle before OK saves
        // howTo 1.
        Assert.False(Get<SelectionDanceBtn>("DanceBtn").enabled);
        host.Wait(0.1f);
        host.Tap("HowToBox(Clone)/HowToToggle");
        host.Tap("HowToBox(Clone)/HowToOK");
        Assert.Contains("howTo\t1", SavedFile);
        WaitFor("stage1");
    }

    [Fact]
    public void Dance_WithTheHowToSet_GoesStraightToTheStage()
    {
        DataManager.Record("howTo", 1);
        ToSelection();
        host.Tap("DanceBtn");
        Assert.Null(GameObject.Find("HowToBox(Clone)"));
        WaitFor("stage1");
    }

    [Fact]
    public void BuyingALockedSet_IsAnsweredUnpaidAndTheSetStaysLocked()
    {
        ToSelection();
        host.Tap("Set2");
        host.Wait(0.1f);
        // Each unbought set gets a button, and the set buttons are disabled until the box closes,
        // 1.1 s after the answer.
        Assert.Equal(Set2, Get<GUIText>("purchaseBtn1/ProductTitle").text);
        Assert.NotNull(GameObject.Find("purchaseBtn2/ProductBG"));
        Assert.False(Get<SelectionSetBtn>("Set1").enabled);

        host.Tap("purchaseBtn1/ProductBG");
        // With no answer set, the payment comes back unpaid: the failure feedback shows, the set
        // stays locked and nothing is recorded.
        Assert.Contains("unpaid", Output);
        Assert.NotNull(GameObject.Find("PurchaseFailed(Clone)"));
        host.Wait(1.1f);
        Assert.Null(GameObject.Find("PurchaseBox"));
        Assert.True(Get<SelectionSetBtn>("Set1").enabled);
        Assert.True(Get<SelectionSetBtn>("Set2").locked);
        Assert.Equal(0, DataManager.ReadRecord(Set2));
    }

    [Fact]
    public void Purchase_CompletedRecordsAndUnlocks_CanceledDoesNot()
    {
        ToSelection();
        host.Tap("Set3");
        host.Wait(0.1f);
        // A canceled answer leaves the set locked; a complete one unlocks it and saves its record
        // of 1.
        Payment.AnswerNextPayment("canceled");
        host.Tap("purchaseBtn2/ProductBG");
        Assert.NotNull(GameObject.Find("PurchaseCanceled(Clone)"));
        Assert.True(Get<SelectionSetBtn>("Set3").locked);
        host.Wait(1.1f);

        host.Tap("Set3");
        host.Wait(0.1f);
        Payment.AnswerNextPayment("complete");
        host.Tap("purchaseBtn2/ProductBG");
        Assert.NotNull(GameObject.Find("PurchaseComplete(Clone)"));
        Assert.False(Get<SelectionSetBtn>("Set3").locked);
        Assert.Contains(Set3 + "\t1", SavedFile);
    }

    [Fact]
    public void PurchaseBox_ListsOnlyUnboughtSetsAndCloses()
    {
        DataManager.Record(Set2, 1);
        ToSelection();
        host.Tap("Set3");
        host.Wait(0.1f);
        // Numbering follows the set, not the list position: with set 2 bought, set 3 is still
        // purchaseBtn2.
        Assert.Null(GameObject.Find("purchaseBtn1"));
        Assert.Equal(Set3, Get<GUIText>("purchaseBtn2/ProductTitle").text);
        Assert.False(Get<GUITexture>("AllPurchased").enabled);
        host.Tap("PurchaseBox/CloseBtn");
        host.Wait(1.1f);
        Assert.Null(GameObject.Find("PurchaseBox"));
        Assert.True(Get<SelectionSetBtn>("Set1").enabled);

        // Once set 3 is recorded, tapping Set3 opens the box with AllPurchased shown.
        DataManager.Record(Set3, 1);
        host.Tap("Set3");
        host.Wait(0.1f);
        Assert.True(Get<GUITexture>("AllPurchased").enabled);
    }
}
