/*
 * Builds each scene's objects in code. Build records the scene name in Current, starts a fresh
 * roots list and calls the builder for that name. Each builder creates objects through Obj and
 * gives them art, text and sound through Gui, Text, Fonts, Tex, Texs and Clip. Obj adds every
 * object without a parent to roots in creation order, and Build returns that list, so the order of
 * calls in a builder is the order the objects come back in. Objects made with new GameObject
 * directly are prefabs: they are kept only in fields of the scripts that copy them and never
 * appear in roots.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the objects of each scene, with the components and inspector values the scripts expect,
/// as the Unity player loads them from the scene files. Art and sound are blank placeholders named
/// after what they show or play. GUI positions are fractions of the screen, pixel insets are for
/// 1024x768, and a child's position is relative to its parent.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The four clips every dancer gets, in this order, both as Animation clips and as the
    /// animationSet of its dance script.
    /// </summary>
    private static readonly string[] Dances = { "idle", "dance1", "dance2", "dance3" };
    /// <summary>
    /// Only sets 2 and 3 have a product ID; set 1 is the only set button built unlocked.
    /// </summary>
    private static readonly string[] ProductIDs = { "th.co.dralano.gesturedance.set2", "th.co.dralano.gesturedance.set3" };

    /// <summary>
    /// Top-level objects of the scene being built. Build replaces this list each time, and Obj with
    /// no parent adds to it, so the helpers work only during a Build; before the first Build it is
    /// null.
    /// </summary>
    private static List<GameObject> roots;

    /// <summary>
    /// The name last passed to Build, set even when no builder matches it.
    /// </summary>
    public static string Current { get; private set; }

    public static IEnumerable<GameObject> Build(string scene)
    {
        Current = scene;
        roots = new List<GameObject>();
        // Any name starting with stage, other than the fixed names, becomes its own config file,
        // e.g. "stage5" builds Stage("stage5", false), while "ads" is stage 1 as a demo. An
        // unknown name logs an error and Build returns an empty list.
        if (scene == "title") Title();
        else if (scene == "selection") Selection();
        else if (scene == "result") Result();
        else if (scene == "ads") Stage("stage1", true);
        else if (scene.StartsWith("stage")) Stage(scene, false);
        else Debug.LogError("no scene " + scene);
        return roots;
    }

    private static void Title()
    {
        // TitleLogic gets the markers, the camera target and the screen pieces through its fields;
        // the camera starts at Marker1's position.
        TitleLogic logic = Obj("Logic", 0, 0).AddComponent<TitleLogic>();
        logic.marker1 = Obj("Marker1", 0, 1, -12);
        logic.marker2 = Obj("Marker2", 0, 9, -8);
        logic.marker3 = Obj("Marker3", 0, 3, -6);
        logic.marker4 = Obj("Marker4", 0, 1.5f, -3);
        logic.lookAtTarget = Obj("LookAtTarget", 0, 1, 0);
        Obj("Main Camera", 0, 1, -12).AddComponent<Camera>();

        // The flash, menu, start button and free button are drawn at alpha 0.
        logic.flashObj = Obj("Flash", 0, 0);
        Gui(logic.flashObj, "white", 0, 0, 0);
        logic.flashObj.AddComponent<FullScreenBG>();
        logic.menuObj = Obj("Menu", 0.3f, 0.55f);
        Gui(logic.menuObj, "title_menu", 400, 250, 0);
        logic.menuObj.AddComponent<ScreenIndyGUI>();

        logic.startObj = Obj("StartBtn", 0.4f, 0.3f);
        Gui(logic.startObj, "start", 200, 80, 0);
        logic.startObj.AddComponent<ScreenIndyGUI>();
        logic.startObj.AddComponent<StartBtn>();
        // The start button's scene change and button sound are added disabled. No LoadScreen is
        // added by name, so the cast below that sets nextScene to selection needs one to be on the
        // object already after these AddComponent calls; if none is, GetComponent gives null and
        // the assignment throws.
        ChangeToScene change = logic.startObj.AddComponent<ChangeToScene>();
        change.soundEffect = Clip("start");
        change.enabled = false;
        ButtonBehavior button = logic.startObj.AddComponent<ButtonBehavior>();
        button.blip = Clip("blip");
        button.enabled = false;
        ((LoadScreen) logic.startObj.GetComponent(typeof(LoadScreen))).nextScene = "selection";

        logic.freeObj = Obj("FreeBtn", 0.4f, 0.15f);
        Gui(logic.freeObj, "free_set", 200, 60, 0);
        logic.freeObj.AddComponent<ScreenIndyGUI>();
        logic.freeObj.AddComponent<FacebookBtn>();
        // The connected banner starts with its texture disabled.
        GameObject banner = Obj("BannerConnected", 0.3f, 0.88f);
        Gui(banner, "connected", 400, 60, 1).enabled = false;
        banner.AddComponent<BannerPopup>();
        banner.AddComponent<ScreenIndyGUISpecial>();
        GameObject clear = Obj("ClearDataBtn", 0.85f, 0.02f);
        Gui(clear, "clear_data", 120, 40, 1);
        clear.AddComponent<ClearData>();
        Fonts(Text(Obj("VersionText", 0.02f, 0.05f), "version 1.0"));

        // 3DObjects is the only root of the scenery; the dancer, friends, spotlight and stage are
        // its children and so are not in roots.
        GameObject scenery = Obj("3DObjects", 0, 0);
        DanceDemo dancer = Obj("Dancer", 0, 0, 0, scenery).AddComponent<DanceDemo>();
        Dancer(dancer.gameObject);
        dancer.animationSet = Dances;
        // The title's dancer reads the stage1 config.
        dancer.configFile = "stage1";
        Friends(scenery);
        Spotlight spotlight = Obj("Spotlight", 0, 6, 0, scenery).AddComponent<Spotlight>();
        spotlight.startAngle = 10;
        spotlight.speed = 1;
        Obj("Stage", 0, 0, 0, scenery).AddComponent<RotateObject>().amountY = 0.2f;
    }

    private static void Selection()
    {
        // Logic gets its own LoadScreen; its nextScene is the stage that Dance leads to, e.g.
        // stage5 once song 5 is chosen.
        GameObject logicObj = Obj("Logic", 0, 0);
        SelectionLogic logic = logicObj.AddComponent<SelectionLogic>();
        logicObj.AddComponent<LoadScreen>();
        logic.productIDs = ProductIDs;
        logic.set1Songs = Songs(0);
        logic.set2Songs = Songs(1);
        logic.set3Songs = Songs(2);
        // The how-to box and the three purchase feedbacks are prefabs, so only their copies, named
        // with (Clone), appear in the scene.
        logic.howToBox = HowToBox();
        logic.pCompleteObj = Feedback("PurchaseComplete");
        logic.pFailedObj = Feedback("PurchaseFailed");
        logic.pCanceledObj = Feedback("PurchaseCanceled");

        // One purchase box prefab is shared by all three set buttons.
        GameObject purchaseBox = PurchaseBox();
        for (int i = 0; i < 3; i++)
        {
            // Set buttons go across the top: x is 0.05, 0.25 and 0.45 for sets 1 to 3.
            GameObject set = Obj("Set" + (i + 1), 0.05f + 0.2f * i, 0.85f);
            Gui(set, "set" + (i + 1), 180, 60, 1);
            SelectionSetBtn setButton = set.AddComponent<SelectionSetBtn>();
            setButton.setID = i;
            setButton.normalTexture = Tex("set" + (i + 1));
            setButton.selectedTexture = Tex("set" + (i + 1) + "_selected");
            setButton.lockedTexture = Tex("set" + (i + 1) + "_locked");
            setButton.soundEffect = Clip("set");
            setButton.purchaseBoxPrefab = purchaseBox;
            // Set 1 starts unlocked, sets 2 and 3 locked.
            setButton.locked = i > 0;
            set.AddComponent<ButtonBehavior>().blip = Clip("blip");
        }

        GameObject dance = Obj("DanceBtn", 0.75f, 0.05f);
        Gui(dance, "dance", 250, 80, 1);
        dance.AddComponent<SelectionDanceBtn>();
        dance.AddComponent<ButtonBehavior>().blip = Clip("blip");
        // The genre, BPM and score texts start empty.
        Fonts(Text(Obj("GenreText", 0.55f, 0.6f), ""));
        Fonts(Text(Obj("BPMText", 0.55f, 0.55f), ""));
        Fonts(Text(Obj("ScoreText", 0.55f, 0.5f), ""));
        GameObject rank = Obj("RankGUI", 0.55f, 0.3f);
        Gui(rank, "rank0", 200, 40, 1);
        // rank0 to rank5, so a rank indexes the array directly.
        rank.AddComponent<SelectionRank>().rankTextures = Texs("rank", 0, 5);
        // The scene lists Logic after the buttons, so their Start puts the normal textures on
        // before SelectionLogic's Start highlights set 1 and song 1.
        roots.Remove(logicObj);
        roots.Add(logicObj);
    }

    /// <summary>
    /// The three song buttons of a set, waiting off screen for SelectionLogic to slide them in.
    /// </summary>
    private static GameObject[] Songs(int set)
    {
        GameObject[] songs = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // songID runs 0 to 8 across the sets, e.g. set index 1 (Set2) with i 2 gives songID 5
            // and the object Song6. All three sets share the same slots, at x -0.6, left of the
            // screen, and y 0.65, 0.55 and 0.45.
            int songID = set * 3 + i;
            songs[i] = Obj("Song" + (songID + 1), -0.6f, 0.65f - 0.1f * i);
            Gui(songs[i], "song" + (songID + 1), 300, 60, 1);
            SelectionSongBtn songButton = songs[i].AddComponent<SelectionSongBtn>();
            songButton.songID = songID;
            songButton.normalTexture = Tex("song" + (songID + 1));
            songButton.selectedTexture = Tex("song" + (songID + 1) + "_selected");
            songButton.soundEffect = Clip("song");
            songs[i].AddComponent<ButtonBehavior>().blip = Clip("blip");
        }
        return songs;
    }

    private static GameObject HowToBox()
    {
        GameObject box = Dialog("HowToBox", "how_to");
        GameObject toggle = Obj("HowToToggle", 0.3f, 0.2f, 0, box);
        // The toggle starts showing toggle_off.
        Gui(toggle, "toggle_off", 40, 40, 1);
        SelectionToggleBtn toggleButton = toggle.AddComponent<SelectionToggleBtn>();
        toggleButton.textureOn = Tex("toggle_on");
        toggleButton.textureOff = Tex("toggle_off");
        GameObject ok = Obj("HowToOK", 0.6f, 0.2f, 0, box);
        Gui(ok, "ok", 120, 50, 1);
        ok.AddComponent<SelectionOKBtn>();
        return box;
    }

    private static GameObject PurchaseBox()
    {
        GameObject box = Dialog("PurchaseBox", "purchase_box");
        GameObject close = Obj("CloseBtn", 0.8f, 0.8f, 0, box);
        Gui(close, "close", 60, 60, 1);
        close.AddComponent<ClosePurchaseBtn>();
        Text(Obj("PurchaseStatusText", 0.4f, 0.7f, 0, box), "Connecting to the store...");
        Gui(Obj("AllPurchased", 0.3f, 0.4f, 0, box), "all_purchased", 400, 80, 1).enabled = false;

        // The product button is a prefab of its own, made with new GameObject and so not in roots,
        // for the PurchaseBox script to copy.
        GameObject productButton = new GameObject("PurchaseBtn");
        GameObject productBG = Obj("ProductBG", 0, 0, 0, productButton);
        // Gui's inset is replaced to shift the background 170 pixels right at the same size.
        Gui(productBG, "product", 500, 120, 1).pixelInset = new Rect(170, 0, 500, 120);
        productBG.AddComponent<PurchaseBtn>();
        Text(Obj("ProductTitle", 0.02f, 0.13f, 0, productButton), "");
        Text(Obj("ProductDesc", 0.02f, 0.1f, 0, productButton), "");
        Text(Obj("ProductPrice", 0.5f, 0.13f, 0, productButton), "");
        // The PurchaseBox script sits on the box itself.
        box.AddComponent<PurchaseBox>().purchaseBtnPrefab = productButton;
        return box;
    }

    /// <summary>
    /// A prefab box of 800x600 in the middle of the screen, for the buttons put under it.
    /// </summary>
    private static GameObject Dialog(string name, string texture)
    {
        GameObject box = new GameObject(name);
        // The inset centres the box on 1024x768: (1024 - 800) / 2 = 112 and (768 - 600) / 2 = 84.
        Gui(box, texture, 800, 600, 1).pixelInset = new Rect(112, 84, 800, 600);
        return box;
    }

    private static GameObject Feedback(string name)
    {
        GameObject feedback = new GameObject(name);
        // The texture is named after the object, e.g. PurchaseFailed.
        Gui(feedback, name, 300, 50, 1);
        feedback.AddComponent<PurchaseFeedback>();
        return feedback;
    }

    /// <summary>
    /// A stage: the main dancer (Dance, or DanceDemo for the demo) and for a real stage a helper
    /// dancer and the exit button.
    /// </summary>
    private static void Stage(string configFile, bool demo)
    {
        GameObject logicObj = Obj("Logic", 0, 0);
        logicObj.AddComponent<AudioSource>();
        StageInOut stageInOut = logicObj.AddComponent<StageInOut>();
        stageInOut.fadeTexture = Tex("black");
        // The demo fades back to selection, a played stage to the result.
        stageInOut.nextScene = demo ? "selection" : "result";
        stageInOut.effect = Obj("IntroEffect", 0.3f, 0.5f);
        Gui(stageInOut.effect, "ready_go", 400, 100, 0);
        stageInOut.effect.AddComponent<GenericEffect1>();
        MusicList musicList = logicObj.AddComponent<MusicList>();
        // songs[i] holds song(i+1), so index 0 is song1.
        musicList.songs = new AudioClip[9];
        for (int i = 0; i < 9; i++) musicList.songs[i] = Clip("song" + (i + 1));
        SoundEffect sounds = logicObj.AddComponent<SoundEffect>();
        sounds.cheerSound = Clip("cheer");
        sounds.booSound = Clip("boo");
        sounds.correctSound = Clip("correct");

        // The guide is a prefab and not in roots; GenerateAction copies it, and the copies are
        // named ActionGuide(Clone). Its holder below is named Action Guide, with a space.
        GameObject guide = new GameObject("ActionGuide");
        Gui(guide, "pose0", 100, 100, 1);
        guide.AddComponent<DestroyActionGuide>();
        GenerateAction generate = Obj("Action Guide", 0.45f, 0.85f).AddComponent<GenerateAction>();
        generate.actionGuidePrefab = guide;
        // Seven textures, pose0 to pose6, as for the active area.
        generate.poseTextures = Texs("pose", 0, 6);
        generate.correctTexture = Tex("hit");
        generate.wrongTexture = Tex("miss");

        GameObject activeArea = Obj("Active Area", 0.45f, 0.35f);
        Gui(activeArea, "active0", 100, 100, 1);
        activeArea.AddComponent<ChangeByInput>().changeTextureList = Texs("active", 0, 6);
        RingEffect ring = activeArea.AddComponent<RingEffect>();
        // The three ring prefabs, made by Ring, are not in roots.
        ring.miss = Ring("RingMiss");
        ring.ok = Ring("RingOK");
        ring.good = Ring("RingGood");

        GameObject status = Obj("StatusText", 0.35f, 0.6f);
        Gui(status, "status", 300, 80, 0);
        DisplayStatus display = status.AddComponent<DisplayStatus>();
        display.textureMiss = Tex("miss");
        display.textureOK = Tex("ok");
        display.textureGood = Tex("good");
        // Each level gets two textures, e.g. great1 and great2.
        display.textureLV1 = Texs("great", 1, 2);
        display.textureLV2 = Texs("excellent", 1, 2);
        display.textureLV3 = Texs("superb", 1, 2);
        Text(Obj("ScoreText", 0.8f, 0.9f), "0");
        GameObject added = Obj("ScoreAddedText", 0.8f, 0.85f);
        // The added score starts fully transparent.
        Text(added, "").color = new Color { a = 0 };
        added.AddComponent<DisplayAddedScore>();

        GameObject navigators = Obj("Navigators", 0, 0);
        NavigatorControl navigatorControl = navigators.AddComponent<NavigatorControl>();
        // Two navigators stand at x -2 and 2, z 1, both children of Navigators, with their
        // renderers off.
        navigatorControl.navigators = new[] { Obj("Navigator1", -2, 0, 1, navigators), Obj("Navigator2", 2, 0, 1, navigators) };
        foreach (GameObject navigator in navigatorControl.navigators) navigator.AddComponent<Renderer>().enabled = false;
        // A stage gets its own 3DObjects root holding only the friends.
        Friends(Obj("3DObjects", 0, 0));

        // The demo gets a single main DanceDemo and returns before the helper and the exit button
        // are made.
        if (demo)
        {
            DanceDemo main = Obj("Dancer", 0, 0).AddComponent<DanceDemo>();
            Dancer(main.gameObject);
            main.mainCharacter = true;
            main.animationSet = Dances;
            main.configFile = configFile;
            return;
        }
        foreach (string name in new[] { "Dancer", "Helper" })
        {
            // Dancer stands at x 0 and is the main character; Helper at x 1.5 is not. Both read
            // the same config file.
            Dance dancer = Obj(name, name == "Dancer" ? 0 : 1.5f, 0).AddComponent<Dance>();
            Dancer(dancer.gameObject);
            dancer.mainCharacter = name == "Dancer";
            dancer.animationSet = Dances;
            dancer.configFile = configFile;
        }
        GameObject exit = Obj("ExitBtn", 0.9f, 0.02f);
        Gui(exit, "exit", 80, 40, 1);
        exit.AddComponent<GameExitBtn>();
    }

    private static GameObject Ring(string name)
    {
        GameObject ring = new GameObject(name);
        Gui(ring, name, 100, 100, 1);
        return ring;
    }

    private static void Result()
    {
        ResultLogic logic = Obj("Logic", 0, 0).AddComponent<ResultLogic>();
        logic.gameObject.AddComponent<AudioSource>();
        // The board starts at y -0.9, below the screen, and the rank at alpha 0.
        logic.boardObj = Obj("Board", 0.45f, -0.9f);
        Gui(logic.boardObj, "board", 500, 400, 1);
        logic.rankObj = Obj("Rank", 0.5f, 0.02f);
        Gui(logic.rankObj, "star0", 300, 60, 0);
        // PopStar is a prefab and not in roots.
        logic.popStar = new GameObject("PopStar");
        Gui(logic.popStar, "pop_star", 40, 40, 1);
        logic.menuBtn = Obj("MenuButton", 0.8f, 0.02f);
        Gui(logic.menuBtn, "menu", 160, 60, 1).enabled = false;
        // As on the title, the menu button's change of scene starts disabled with its texture
        // hidden, and the cast below fetches the LoadScreen the same way to set nextScene to
        // selection.
        ChangeToScene change = logic.menuBtn.AddComponent<ChangeToScene>();
        change.soundEffect = Clip("menu");
        change.enabled = false;
        ((LoadScreen) logic.menuBtn.GetComponent(typeof(LoadScreen))).nextScene = "selection";
        // The four result texts sit at 0,0 and start disabled.
        foreach (string name in new[] { "HitText", "MissText", "ComboText", "ScoreText" })
            Text(Obj(name, 0, 0), "").enabled = false;
        // Texs numbers from 1 here, so stars[0] is star1 and stars[4] is star5.
        Texture2D[] stars = Texs("star", 1, 5);
        logic.star1 = stars[0];
        logic.star2 = stars[1];
        logic.star3 = stars[2];
        logic.star4 = stars[3];
        logic.star5 = stars[4];
        logic.cheer0 = Clip("cheer0");
        logic.cheer1 = Clip("cheer1");
        logic.cheer2 = Clip("cheer2");
        logic.cheer3 = Clip("cheer3");
        logic.cheer4 = Clip("cheer4");
        logic.cheer5 = Clip("cheer5");
        logic.ping = Clip("ping");
    }

    /// <summary>
    /// The friends that FriendEffect shows at a streak of five, hidden until then.
    /// </summary>
    private static void Friends(GameObject parent)
    {
        FriendEffect friends = Obj("Friends", 0, 0, 0, parent).AddComponent<FriendEffect>();
        friends.gameObject.AddComponent<AudioSource>();
        // Friends stand at x -3 and 3, z 2, each with its effect spot one unit nearer on z.
        friends.characters = new[] { Obj("Friend1", -3, 0, 2, parent), Obj("Friend2", 3, 0, 2, parent) };
        foreach (GameObject friend in friends.characters) friend.AddComponent<Renderer>();
        friends.effectPos = new[] { Obj("FriendSpot1", -3, 0, 1, parent), Obj("FriendSpot2", 3, 0, 1, parent) };
        // Sparkle is a prefab and not in roots.
        friends.effectPrefab = new GameObject("Sparkle");
        friends.sfx = Clip("pop");
    }

    private static void Dancer(GameObject dancer)
    {
        // Each dancer gets a renderer and an Animation holding the four clips of Dances, added by
        // name.
        dancer.AddComponent<Renderer>();
        Animation animation = dancer.AddComponent<Animation>();
        foreach (string dance in Dances) animation.AddClip(dance);
    }

    private static GameObject Obj(string name, float x, float y, float z = 0, GameObject parent = null)
    {
        GameObject obj = new GameObject(name);
        obj.transform.position = new Vector3(x, y, z);
        if (parent != null) obj.transform.parent = parent.transform;
        else roots.Add(obj);
        return obj;
    }

    private static GUITexture Gui(GameObject obj, string texture, float width, float height, float alpha)
    {
        GUITexture gui = obj.AddComponent<GUITexture>();
        gui.texture = Tex(texture);
        // Every texture starts with its inset at 0,0; callers that need it elsewhere replace
        // pixelInset afterwards, as Dialog does.
        gui.pixelInset = new Rect(0, 0, width, height);
        // Only alpha is set: 0 draws the texture fully transparent, 1 fully visible.
        gui.color = new Color { a = alpha };
        return gui;
    }

    private static GUIText Text(GameObject obj, string text)
    {
        GUIText gui = obj.AddComponent<GUIText>();
        gui.text = text;
        return gui;
    }

    private static void Fonts(GUIText text)
    {
        ScreenIndyFont fonts = text.gameObject.AddComponent<ScreenIndyFont>();
        // The large, medium and small fonts are blank and told apart only by name.
        fonts.fontL = new Font { name = "font_large" };
        fonts.fontM = new Font { name = "font_medium" };
        fonts.fontS = new Font { name = "font_small" };
    }

    private static Texture2D Tex(string name)
    {
        // Every texture is 1x1 and differs only by its name, which is what the tests compare.
        return new Texture2D(1, 1, TextureFormat.RGB24, false) { name = name };
    }

    private static Texture2D[] Texs(string name, int first, int last)
    {
        // Both ends are included: ("pose", 0, 6) makes 7 textures, pose0 to pose6, at index i -
        // first. last = first - 1 gives an empty array; a smaller last gives a negative length and
        // throws OverflowException.
        Texture2D[] textures = new Texture2D[last - first + 1];
        for (int i = first; i <= last; i++) textures[i - first] = Tex(name + i);
        return textures;
    }

    private static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }
}
