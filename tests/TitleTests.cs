/*
 * Drives the title scene through a simulated host, where Wait advances time and Tap presses a
 * named button. Assertions read the camera transform, GUI elements, the current scene, captured
 * Output and the saved prefs text. The tests cover the timed opening, when the start button is
 * allowed to work, sign-in results, how records are saved and cleared, and layout at each screen
 * size.
 */
using System;
using UnityEngine;
using Xunit;

public class TitleTests : GameTest
{
    [Fact]
    public void Opening_MovesCameraFlashesShowsFriendsAndEnablesStart()
    {
        Transform camera = Camera.mainCamera.transform;
        // Checkpoints are cumulative: 1 s, 2 s, 4.5 s, 5.4 s and 7.2 s after load.
        host.Wait(1);
        Assert.Equal(-12, camera.position.z, 3);
        Assert.Equal(-1, Get<Spotlight>("3DObjects/Spotlight").speed);
        host.Wait(1);
        Assert.Equal(9, camera.position.y, 3);
        host.Wait(2.5f);
        Assert.InRange(camera.position.z, -5.9f, -3.1f);
        // The camera pitches down toward the target from where the zoom has it, not from marker3.
        Assert.Equal(Math.Sin(Math.Atan2(camera.position.y - 1, -camera.position.z) / 2), camera.rotation.x, 2);
        Assert.False(Get<ChangeToScene>("StartBtn").enabled);

        // By 5.4 s the friends appear, the flash is bright and both start components are enabled.
        host.Wait(0.9f);
        Assert.True(GameObject.Find("3DObjects/Friend1").renderer.enabled);
        Assert.True(Get<GUITexture>("Flash").color.a > 0.5f);
        Assert.True(Get<ChangeToScene>("StartBtn").enabled);
        Assert.True(Get<ButtonBehavior>("StartBtn").enabled);

        // By 7.2 s the camera rests at y 1.5, z -3, the 3D group is destroyed and the flash has
        // faded out.
        host.Wait(1.8f);
        Assert.Equal(1.5f, camera.position.y, 3);
        Assert.Equal(-3, camera.position.z, 3);
        Assert.Null(GameObject.Find("3DObjects"));
        Assert.Equal(0, Get<GUITexture>("Flash").color.a, 3);
        Assert.Equal(1, Get<GUITexture>("StartBtn").color.a, 3);
        Assert.Contains("facebook: init", Output);
    }

    [Fact]
    public void Start_WorksAfterTheOpeningAndPostsTheFirstPlayOnceWhenSignedIn()
    {
        // A tap at 1 s, during the opening and before sign-in, must leave the scene on title with
        // no sound.
        host.Wait(1);
        host.Tap("StartBtn");
        host.Wait(3);
        Assert.Equal("title", Scenes.Current);
        Assert.DoesNotContain("sound: start", Output);

        SignIn();
        host.Tap("StartBtn");
        // The second tap must neither post again nor replay the sound.
        host.Tap("StartBtn");
        Assert.Equal(1, Count("I have started playing"));
        Assert.Equal(1, Count("sound: start"));
        WaitFor("selection");
    }

    [Fact]
    public void SignIn_ShowsTheBannerAndRecordsTheFreeSet()
    {
        SignIn();
        Assert.True(Get<GUITexture>("BannerConnected").enabled);
        Assert.Equal(1, DataManager.ReadRecord("th.co.dralano.gesturedance.set2"));
        Assert.Contains("th.co.dralano.gesturedance.set2\t1", SavedFile);
    }

    [Fact]
    public void SignIn_RefusedOrOffline_ChangesNothing()
    {
        // The first login is refused; the second attempt is made offline, so the login count must
        // stay at one.
        host.Wait(6);
        host.Tap("FreeBtn");
        Assert.Contains("refused", Output);
        Application.internetReachability = NetworkReachability.NotReachable;
        FacebookAndroid.AcceptNextLogin();
        host.Tap("FreeBtn");
        host.Wait(0.5f);

        Assert.Equal(1, Count("facebook: login"));
        Assert.False(Get<GUITexture>("BannerConnected").enabled);
        Assert.Equal(0, DataManager.ReadRecord("th.co.dralano.gesturedance.set2"));
    }

    [Fact]
    public void ClearData_WipesTheSavedRecords()
    {
        DataManager.Record("stage1", 900);
        DataManager.SaveData();
        host.Tap("ClearDataBtn");
        Assert.Equal(0, DataManager.ReadRecord("stage1"));
        Assert.Equal("", SavedFile);
    }

    [Fact]
    public void Records_AreWrittenBySaveDataReadBackAndWipedByClearData()
    {
        DataManager.Record("stage2", 700);
        Assert.Equal("", SavedFile);
        DataManager.SaveData();
        // This 800 is never saved, so reopening still reads 700; a key that was never recorded
        // reads 0.
        DataManager.Record("stage2", 800);
        ReopenPrefs();
        Assert.Equal(700, DataManager.ReadRecord("stage2"));
        Assert.Equal(0, DataManager.ReadRecord("stage3"));
        DataManager.ClearData();
        ReopenPrefs();
        Assert.Equal(0, DataManager.ReadRecord("stage2"));
    }

    [Theory]
    [InlineData(1024, 768, 400, 60, "font_large")]
    [InlineData(800, 600, 312.5f, 60, "font_medium")]
    [InlineData(480, 320, 187.5f, 25, "font_small")]
    public void Layout_FollowsTheScreenSize(int width, int height, float menuWidth, float bannerHeight, string font)
    {
        Screen.SetResolution(width, height, true);
        Load("title");
        host.Wait(0.1f);
        Assert.Equal(menuWidth, Get<GUITexture>("Menu").pixelInset.width, 2);
        Assert.Equal(bannerHeight, Get<GUITexture>("BannerConnected").pixelInset.height, 2);
        Assert.Equal(height, Get<GUITexture>("Flash").pixelInset.height);
        Assert.Equal(font, Get<GUIText>("VersionText").font.name);
    }
}
