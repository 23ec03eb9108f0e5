/*
 * Drives the song selection screen: three sets of three songs, with set tabs, song buttons, genre,
 * BPM, score and rank readouts, purchase results and the dance action. Start loads song info from
 * the MusicInfo XML resource into infoArray in document order, so each list index is a song ID
 * from 0 to 8. It then selects set 0 and song 0 and unlocks sets whose product records are 1.
 * Button scripts call SetCurrentSet, SetCurrentSong and Continue; the onChange flag and timer in
 * Update block further set changes until the slide animation ends. Continue disables every button
 * and then shows the how-to box or fades out to the stage picked by the last SetCurrentSong.
 */
using UnityEngine; using System.Collections; using UnityScript.Lang; using Boo.Lang.Runtime; using System; using System.Linq; using Boo.Lang; using System.Xml;

[System.Serializable]
public class SelectionLogic : MonoBehaviour
{
    /// <summary>
    /// ShowSet and HideSet move elements 0 to 2 of each set array to rows at y 0.65, 0.55 and 0.45,
    /// so each array needs at least three objects.
    /// </summary>
    public GameObject[] set1Songs;
    public GameObject[] set2Songs;
    public GameObject[] set3Songs;
    /// <summary>
    /// Each ID whose DataManager record is 1 at Start is passed to UnlockByID, which acts only on
    /// the two IDs it lists.
    /// </summary>
    public string[] productIDs;
    /// <summary>
    /// Length in seconds of each row's slide, and also the delay before a shown set starts moving;
    /// timeStep staggers the three rows.
    /// </summary>
    public float moveSpeed;
    public float timeStep;
    public GameObject howToBox;
    public GameObject pCompleteObj;
    public GameObject pFailedObj;
    public GameObject pCanceledObj;
    /// <summary>
    /// Zero-based index of the set on screen; it starts at 0, the set Start shows.
    /// </summary>
    private int currentSet;
    /// <summary>
    /// True while a set animation runs; SetCurrentSet ignores every request while it is set.
    /// </summary>
    private bool onChange;
    /// <summary>
    /// Seconds counted only while onChange is true, reset to 0 when the block lifts.
    /// </summary>
    private float timer;
    private bool showHowTo;
    /// <summary>
    /// MusicInfo entries indexed by song ID, filled once by LoadMusicInfoXML.
    /// </summary>
    private UnityScript.Lang.Array infoArray;
    public SelectionLogic()
    {
        moveSpeed = 0.5f;
        timeStep = 0.5f;
        infoArray = new UnityScript.Lang.Array();
    }
    public virtual void Start()
    {
        // Shows set 0 and sets onChange, so set taps are ignored during this first slide-in as
        // well.
        this.ShowSet(this.currentSet);
        this.onChange = true;
        // Must run before SetCurrentSong(0) below, which reads infoArray.
        this.LoadMusicInfoXML();
        int howTo = DataManager.ReadRecord("howTo");
        // A howTo record of 0 means Continue shows the how-to box first; SelectionToggleBtn writes
        // this record as 1 or 0.
        if (howTo == 0)
        {
            this.showHowTo = true;
        }
        else
        {
            this.showHowTo = false;
        }
        // With currentSet already 0 and onChange true this call changes nothing, which is why the
        // song and set highlight are set explicitly next.
        this.SetCurrentSet(0);
        this.SetCurrentSong(0);
        this.SelectSetButton(0);
        for (int i = 0; i < ((System.Array) (this.productIDs)).Length; i++)
        {
            if (DataManager.ReadRecord(this.productIDs[i]) == 1)
            {
                this.UnlockByID(this.productIDs[i]);
            }
        }
    }
    /// <summary>
    /// Called by SelectionDanceBtn. Every button is disabled first, which detaches their finger
    /// handlers, so nothing changes the selection while the how-to box is up or the scene fades;
    /// this method does not re-enable them.
    /// </summary>
    public virtual void Continue()
    {
        this.SetEnableAllButtons(false);
        if (this.showHowTo)
        {
            UnityEngine.Object.Instantiate(this.howToBox, new Vector3(0, 0, 3), UnityEngine.Quaternion.identity);
        }
        else
        {
            LoadScreen screen = (LoadScreen) this.GetComponent("LoadScreen");
            screen.FadeOut();
        }
    }
    public virtual void SetCurrentSet(int setID)
    {
        // Otherwise the old set slides out, the new one slides in, and its first song, setID*3, is
        // selected: set 1 gives song 3 and set 2 gives song 6. Setting onChange restarts the
        // block; timer is already 0 because Update reset it.
        if (this.currentSet != setID && !this.onChange)
        {
            this.HideSet(this.currentSet);
            this.ShowSet(setID);
            this.currentSet = setID;
            this.SetCurrentSong(setID*3);
            this.onChange = true;
            this.SelectSetButton(setID);
        }
    }
    /// <summary>
    /// songID indexes infoArray and also builds names from songID + 1. For index 3 it reads the
    /// score record "stage4" and the rank record "stage4Rank", and sets "stage4" as the next scene.
    /// The ID is also stored in ScoreManager.playingMusicID, and the matching Song button is
    /// highlighted.
    /// </summary>
    public virtual void SetCurrentSong(int songID)
    {
        object info = this.infoArray[songID];
        if (!(info is MusicInfo))
        {
            info = RuntimeServices.Coerce(info, typeof(MusicInfo));
        }
        MusicInfo music = (MusicInfo) info;
        GUIText genreText = (GUIText) UnityEngine.GameObject.Find("GenreText").GetComponent("GUIText");
        genreText.text = music.genre;
        GUIText bpmText = (GUIText) UnityEngine.GameObject.Find("BPMText").GetComponent("GUIText");
        bpmText.text = music.bpm.ToString();
        int score = DataManager.ReadRecord(RuntimeServices.op_Addition("stage", (songID + 1)));
        ScoreManager.playingMusicID = songID;
        LoadScreen load = (LoadScreen) this.GetComponent("LoadScreen");
        load.SetNextScene(RuntimeServices.op_Addition("stage", (songID + 1)));
        GUIText scoreText = (GUIText) UnityEngine.GameObject.Find("ScoreText").GetComponent("GUIText");
        scoreText.text = score.ToString();
        SelectionRank rankGUI = (SelectionRank) UnityEngine.GameObject.Find("RankGUI").GetComponent("SelectionRank");
        // The stored rank value is used directly as an index into SelectionRank.rankTextures.
        rankGUI.SetRank(DataManager.ReadRecord(RuntimeServices.op_Addition(RuntimeServices.op_Addition("stage", (songID + 1)), "Rank")));
        this.SelectSongButton(songID);
    }
    public virtual void Update()
    {
        if (this.onChange)
        {
            this.timer += UnityEngine.Time.deltaTime;
        }
        // With the defaults of 0.5 and 0.5 the block lasts 0.5*2 + 0.5*2 = 2 s. This is when
        // ShowSet's third row arrives: it waits moveSpeed + 2*timeStep, then moves for moveSpeed.
        if (this.timer > this.moveSpeed*2 + this.timeStep*2)
        {
            this.onChange = false;
            this.timer = 0;
        }
    }
    /// <summary>
    /// Status 1 shows the completed popup, stores record ID = 1, saves and unlocks the set at once,
    /// so it opens without a restart. Status 2 or 3 only shows the failed or canceled popup, and
    /// any other value does nothing.
    /// </summary>
    public virtual void PurchaseDone(int status, string ID)
    {
        switch (status)
        {
            case 1:
            {
                UnityEngine.Object.Instantiate(this.pCompleteObj, new Vector3((float)0.01, (float)0.01, (float) 1), UnityEngine.Quaternion.identity);
                DataManager.Record(ID, 1);
                DataManager.SaveData();
                UnlockByID(ID);
                break;
            }

            case 2:
            {
                UnityEngine.Object.Instantiate(this.pFailedObj, new Vector3((float)0.01, (float)0.01, (float) 1), UnityEngine.Quaternion.identity);
                break;
            }

            case 3:
            {
                UnityEngine.Object.Instantiate(this.pCanceledObj, new Vector3((float)0.01, (float)0.01, (float) 1), UnityEngine.Quaternion.identity);
                break;
            }
        }
    }
    /// <summary>
    /// Only the two listed product IDs act, unlocking the Set2 or Set3 tab; any other ID is
    /// ignored. Unlock also puts the tab on its normal texture.
    /// </summary>
    public virtual void UnlockByID(string ID)
    {
        SelectionSetBtn setButton = null;
        switch (ID)
        {
            case "th.co.dralano.gesturedance.set2":
            {
                setButton = (SelectionSetBtn) UnityEngine.GameObject.Find("Set2").GetComponent("SelectionSetBtn");
                setButton.Unlock();
                break;
            }

            case "th.co.dralano.gesturedance.set3":
            {
                setButton = (SelectionSetBtn) UnityEngine.GameObject.Find("Set3").GetComponent("SelectionSetBtn");
                setButton.Unlock();
                break;
            }
        }
    }
    /// <summary>
    /// Clears all three tabs, then highlights "Set" + (setID + 1); locked tabs ignore both calls
    /// and keep their locked texture.
    /// </summary>
    public virtual void SelectSetButton(int setID)
    {
        SelectionSetBtn setButton = null;
        for (int i = 1; i <= 3; i++)
        {
            setButton = (SelectionSetBtn) UnityEngine.GameObject.Find(RuntimeServices.op_Addition("Set", i)).GetComponent("SelectionSetBtn");
            setButton.MakeInactive();
        }
        setButton = (SelectionSetBtn) UnityEngine.GameObject.Find(RuntimeServices.op_Addition("Set", (setID + 1))).GetComponent("SelectionSetBtn");
        setButton.MakeActive();
    }
    /// <summary>
    /// Same pattern over Song1 to Song9, so songID 0 to 8 maps to Song1 to Song9; an ID outside
    /// that range finds no object.
    /// </summary>
    public virtual void SelectSongButton(int songID)
    {
        SelectionSongBtn songButton = null;
        for (int i = 1; i <= 9; i++)
        {
            songButton = (SelectionSongBtn) UnityEngine.GameObject.Find(RuntimeServices.op_Addition("Song", i)).GetComponent("SelectionSongBtn");
            songButton.MakeInactive();
        }
        songButton = (SelectionSongBtn) UnityEngine.GameObject.Find(RuntimeServices.op_Addition("Song", (songID + 1))).GetComponent("SelectionSongBtn");
        songButton.MakeActive();
    }
    /// <summary>
    /// Each row waits moveSpeed before it starts, so with the defaults the three rows start at 0.5,
    /// 1.0 and 1.5 s and reach x 0.01. An ID other than 0, 1 or 2 moves nothing.
    /// </summary>
    public virtual void ShowSet(int ID)
    {
        if (ID == 0)
        {
            iTween.MoveTo(this.set1Songs[0], iTween.Hash("position", new Vector3(0.01f, 0.65f, 0), "time", this.moveSpeed, "easetype", "linear", "delay", this.moveSpeed));
            iTween.MoveTo(this.set1Songs[1], iTween.Hash("position", new Vector3(0.01f, 0.55f, 0), "time", this.moveSpeed, "easetype", "linear", "delay", this.moveSpeed + this.timeStep));
            iTween.MoveTo(this.set1Songs[2], iTween.Hash("position", new Vector3(0.01f, 0.45f, 0), "time", this.moveSpeed, "easetype", "linear", "delay", this.moveSpeed + this.timeStep*2));
        }
        else
        {
            if (ID == 1)
            {
                iTween.MoveTo(this.set2Songs[0], iTween.Hash("position", new Vector3(0.01f, 0.65f, 0), "time", this.moveSpeed, "easetype", "linear", "delay", this.moveSpeed));
                iTween.MoveTo(this.set2Songs[1], iTween.Hash("position", new Vector3(0.01f, 0.55f, 0), "time", this.moveSpeed, "easetype", "linear", "delay", this.moveSpeed + this.timeStep));
                iTween.MoveTo(this.set2Songs[2], iTween.Hash("position", new Vector3(0.01f, 0.45f, 0), "time", this.moveSpeed, "easetype", "linear", "delay", this.moveSpeed + this.timeStep*2));
            }
            else
            {
                if (ID == 2)
                {
                    iTween.MoveTo(this.set3Songs[0], iTween.Hash("position", new Vector3(0.01f, 0.65f, 0), "time", this.moveSpeed, "easetype", "linear", "delay", this.moveSpeed));
                    iTween.MoveTo(this.set3Songs[1], iTween.Hash("position", new Vector3(0.01f, 0.55f, 0), "time", this.moveSpeed, "easetype", "linear", "delay", this.moveSpeed + this.timeStep));
                    iTween.MoveTo(this.set3Songs[2], iTween.Hash("position", new Vector3(0.01f, 0.45f, 0), "time", this.moveSpeed, "easetype", "linear", "delay", this.moveSpeed + this.timeStep*2));
                }
            }
        }
    }
    /// <summary>
    /// Sends the rows to x -0.6 at the same heights: the first at once, then after timeStep and
    /// 2*timeStep. With the defaults the last row is gone by 1.5 s, before the new set's last row
    /// arrives.
    /// </summary>
    public virtual void HideSet(int ID)
    {
        if (ID == 0)
        {
            iTween.MoveTo(this.set1Songs[0], iTween.Hash("position", new Vector3(-0.6f, 0.65f, 0), "time", this.moveSpeed, "easetype", "linear"));
            iTween.MoveTo(this.set1Songs[1], iTween.Hash("position", new Vector3(-0.6f, 0.55f, 0), "time", this.moveSpeed, "easetype", "linear", "delay", this.timeStep));
            iTween.MoveTo(this.set1Songs[2], iTween.Hash("position", new Vector3(-0.6f, 0.45f, 0), "time", this.moveSpeed, "easetype", "linear", "delay", this.timeStep*2));
        }
        else
        {
            if (ID == 1)
            {
                iTween.MoveTo(this.set2Songs[0], iTween.Hash("position", new Vector3(-0.6f, 0.65f, 0), "time", this.moveSpeed, "easetype", "linear"));
                iTween.MoveTo(this.set2Songs[1], iTween.Hash("position", new Vector3(-0.6f, 0.55f, 0), "time", this.moveSpeed, "easetype", "linear", "delay", this.timeStep));
                iTween.MoveTo(this.set2Songs[2], iTween.Hash("position", new Vector3(-0.6f, 0.45f, 0), "time", this.moveSpeed, "easetype", "linear", "delay", this.timeStep*2));
            }
            else
            {
                if (ID == 2)
                {
                    iTween.MoveTo(this.set3Songs[0], iTween.Hash("position", new Vector3(-0.6f, 0.65f, 0), "time", this.moveSpeed, "easetype", "linear"));
                    iTween.MoveTo(this.set3Songs[1], iTween.Hash("position", new Vector3(-0.6f, 0.55f, 0), "time", this.moveSpeed, "easetype", "linear", "delay", this.timeStep));
                    iTween.MoveTo(this.set3Songs[2], iTween.Hash("position", new Vector3(-0.6f, 0.45f, 0), "time", this.moveSpeed, "easetype", "linear", "delay", this.timeStep*2));
                }
            }
        }
    }
    /// <summary>
    /// Toggles both the selection script and the ButtonBehavior on Set1 to Set3, Song1 to Song9 and
    /// DanceBtn. Disabling the selection scripts runs their OnDisable, which removes their
    /// finger-up handlers. Each named object must exist, or Find returns null and the next call
    /// throws.
    /// </summary>
    public virtual void SetEnableAllButtons(bool isEnabled)
    {
        SelectionSetBtn setButton = null;
        SelectionSongBtn songButton = null;
        SelectionDanceBtn danceButton = null;
        ButtonBehavior buttonBehavior = null;
        for (int i = 1; i <= 3; i++)
        {
            setButton = (SelectionSetBtn) UnityEngine.GameObject.Find(RuntimeServices.op_Addition("Set", i)).GetComponent("SelectionSetBtn");
            setButton.enabled = isEnabled;
            buttonBehavior = (ButtonBehavior) UnityEngine.GameObject.Find(RuntimeServices.op_Addition("Set", i)).GetComponent("ButtonBehavior");
            buttonBehavior.enabled = isEnabled;
        }
        for (int i = 1; i <= 9; i++)
        {
            songButton = (SelectionSongBtn) UnityEngine.GameObject.Find(RuntimeServices.op_Addition("Song", i)).GetComponent("SelectionSongBtn");
            songButton.enabled = isEnabled;
            buttonBehavior = (ButtonBehavior) UnityEngine.GameObject.Find(RuntimeServices.op_Addition("Song", i)).GetComponent("ButtonBehavior");
            buttonBehavior.enabled = isEnabled;
        }
        danceButton = (SelectionDanceBtn) UnityEngine.GameObject.Find("DanceBtn").GetComponent("SelectionDanceBtn");
        danceButton.enabled = isEnabled;
        buttonBehavior = (ButtonBehavior) UnityEngine.GameObject.Find("DanceBtn").GetComponent("ButtonBehavior");
        buttonBehavior.enabled = isEnabled;
    }
    /// <summary>
    /// Reads the MusicInfo text asset from Resources, takes the Musics root and appends one
    /// MusicInfo for each Music element. Because elements are appended in document order, that
    /// order defines the song IDs.
    /// </summary>
    public virtual void LoadMusicInfoXML()
    {
        TextAsset musicInfoXML = (TextAsset) UnityEngine.Resources.Load("MusicInfo");
        XmlDocument doc = new XmlDocument();
        // With a null resolver the parser does not fetch external DTDs or entities.
        doc.XmlResolver = null;
        doc.LoadXml(musicInfoXML.text);
        var musicsEnumerator = UnityRuntimeServices.GetEnumerator(doc.SelectNodes("Musics"));
        while (musicsEnumerator.MoveNext())
        {
            object musicsObj = musicsEnumerator.Current;
            if (!(musicsObj is XmlNode))
            {
                musicsObj = RuntimeServices.Coerce(musicsObj, typeof(XmlNode));
            }
            XmlNode musics = (XmlNode) musicsObj;
            var musicEnumerator = UnityRuntimeServices.GetEnumerator(musics.SelectNodes("Music"));
            UnityRuntimeServices.Update(musicsEnumerator, musics);
            while (musicEnumerator.MoveNext())
            {
                object musicObj = musicEnumerator.Current;
                if (!(musicObj is XmlNode))
                {
                    musicObj = RuntimeServices.Coerce(musicObj, typeof(XmlNode));
                }
                XmlNode music = (XmlNode) musicObj;
                MusicInfo newMusic = new MusicInfo();
                var genreEnumerator = UnityRuntimeServices.GetEnumerator(music.SelectNodes("Genre"));
                UnityRuntimeServices.Update(musicEnumerator, music);
                // If a Music has several Genre or BPM elements, the last one wins; if one is
                // missing, that field keeps its default.
                while (genreEnumerator.MoveNext())
                {
                    object genreObj = genreEnumerator.Current;
                    if (!(genreObj is XmlNode))
                    {
                        genreObj = RuntimeServices.Coerce(genreObj, typeof(XmlNode));
                    }
                    XmlNode genre = (XmlNode) genreObj;
                    newMusic.genre = genre.InnerText;
                    UnityRuntimeServices.Update(genreEnumerator, genre);
                }
                var bpmEnumerator = UnityRuntimeServices.GetEnumerator(music.SelectNodes("BPM"));
                UnityRuntimeServices.Update(musicEnumerator, music);
                while (bpmEnumerator.MoveNext())
                {
                    object bpmObj = bpmEnumerator.Current;
                    if (!(bpmObj is XmlNode))
                    {
                        bpmObj = RuntimeServices.Coerce(bpmObj, typeof(XmlNode));
                    }
                    XmlNode bpm = (XmlNode) bpmObj;
                    newMusic.bpm = UnityBuiltins.parseInt(bpm.InnerText);
                    UnityRuntimeServices.Update(bpmEnumerator, bpm);
                }
                this.infoArray.Add(newMusic);
            }
        }
    }
    public virtual void Main()
    {
    }
}
