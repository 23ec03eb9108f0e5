/*
 * Drives one dancer from an XML script of timed cues, advancing timer each frame until it reaches
 * the music length. Start loads the pose cues, animation cues and length, and nothing runs in
 * Update until that load sets startDance. For the main character, pose cues move from posesArray
 * to releasedActionGuides when their on-screen guide is spawned, and are then judged against the
 * key the player last pressed, feeding ScoreManager. Animation cues choose which clip of
 * animationSet to play, but after a miss the dancer stays on clip 0 until a later pose is hit.
 * Clip changes are cross-faded in FixedUpdate through currentWeight and changeWeight.
 */
using Boo.Lang;
using UnityEngine;
using System.Collections;
using UnityScript.Lang;
using System.Xml;

[System.Serializable]
public class Dance : MonoBehaviour {
	
	/// <summary>
	/// Blend weight given to currentAnim during a fade, raised by 0.01 per fixed step from 0 while
	/// changeWeight is set.
	/// </summary>
	private float currentWeight;
	
	private bool changeWeight;
	
	private string currentAnim;
	
	private string previousAnim;
	
	/// <summary>
	/// Index of the clip now playing; configCurrentAnimIndex is the one the script last asked for,
	/// and the two differ while a miss holds the dancer on clip 0.
	/// </summary>
	private int currentAnimIndex;
	
	private int configCurrentAnimIndex;
	
	/// <summary>
	/// Result of the last judged pose. It starts true and non-main characters never judge poses, so
	/// they always follow the animation script.
	/// </summary>
	private bool doingCorrect = true;
	
	/// <summary>
	/// Seconds since dancing began, advanced by scaled deltaTime so it stops while timeScale is 0;
	/// every cue time from the XML is compared against it.
	/// </summary>
	private float timer;
	
	public bool mainCharacter;
	
	public string[] animationSet;
	
	/// <summary>
	/// Half-width in seconds of the hit window around each pose time, and also how long a key press
	/// stays active.
	/// </summary>
	public float activeDelay = 0.5f;
	
	public string configFile;
	
	/// <summary>
	/// Pose cues whose guide is not yet shown, in file order; only index 0 is ever examined.
	/// </summary>
	private UnityScript.Lang.Array posesArray = new UnityScript.Lang.Array();
	
	private UnityScript.Lang.Array animationsArray = new UnityScript.Lang.Array();
	
	private float activeTime;
	
	private bool isActive;
	
	private bool endOfMusic;
	
	private bool startDance;
	
	/// <summary>
	/// Pose ID of the current key press, or -1 when no press is active.
	/// </summary>
	private int activeID = -1;
	
	private float musicLength;
	
	private bool onActionGuide;
	
	/// <summary>
	/// Poses whose guide has been spawned but that are not yet judged as hit or miss.
	/// </summary>
	private UnityScript.Lang.Array releasedActionGuides = new UnityScript.Lang.Array();
	
	private int correctInARow;
	
	public Dance() {
	}
	
	public new virtual void Start() {
		LoadDataFromXML(configFile);
		if (mainCharacter) ScoreManager.InitGamePlay();
		// SetupAnims sets every weight to 0, so the first clip's weight has to be set after it.
		SetupAnims();
		currentAnim = animationSet[0];
		animation[currentAnim].weight = 1;
	}
	
	public new virtual void Update() {
		if (startDance) {
			// The main character's steps run in this order, so a key read by ProcessInput is first
			// judged by the next frame's CheckPlayerPose.
			if (!(timer >= musicLength)) {
				if (mainCharacter) {
					GenerateActionGuide();
					CheckPlayerPose();
					ProcessInput();
				}
				UpdateAnim();
				timer += Time.deltaTime;
			} else if (!endOfMusic) {
				KeepOnDancing(false);
				endOfMusic = true;
				StageInOut stageInOut = (StageInOut) GameObject.Find("Logic").GetComponent("StageInOut");
				stageInOut.FadeOut();
			}
		}
	}
	
	public new virtual void GenerateActionGuide() {
		if (posesArray.length == 0) return;
		object posesCasted = posesArray[0];
		if (!(posesCasted is Poses)) posesCasted = Boo.Lang.Runtime.RuntimeServices.Coerce(posesCasted, typeof(Poses));
		Poses poses = (Poses) posesCasted;
		float pID = poses.poseID;
		float pTime = poses.timePose;
		GenerateAction actionGuide = (GenerateAction) GameObject.Find("Action Guide").GetComponent(typeof(GenerateAction));
		float moveTime = actionGuide.GetMoveTime();
		// A pose's guide is released once timer reaches timePose minus the guide's move time plus
		// activeDelay; with timePose 10, moveTime 2 and activeDelay 0.5 that is timer 8.5. At most
		// one guide is released per frame.
		if (!(timer < pTime - moveTime + activeDelay)) {
			actionGuide.GenerateActionGuide((int) pID);
			releasedActionGuides.push(posesArray[0]);
			posesArray.RemoveAt(0);
		}
	}
	
	public new virtual void CheckPlayerPose() {
		if (releasedActionGuides.length == 0) return;
		object posesCasted = releasedActionGuides[0];
		if (!(posesCasted is Poses)) posesCasted = Boo.Lang.Runtime.RuntimeServices.Coerce(posesCasted, typeof(Poses));
		Poses poses = (Poses) posesCasted;
		float pID = poses.poseID;
		float pTime = poses.timePose;
		GenerateAction actionGuide = (GenerateAction) GameObject.Find("Action Guide").GetComponent(typeof(GenerateAction));
		// Judging opens activeDelay before the pose time. Only the oldest released pose is judged,
		// so later ones wait until it is hit or missed.
		if (!(timer < pTime - activeDelay)) {
			// A hit needs the active key to match the pose ID and the press time to lie in [timer
			// - activeDelay, timer + activeDelay). Since activeTime is never later than timer and
			// activeID resets activeDelay after a press, this amounts to a matching key pressed
			// within the last activeDelay seconds.
			if (!(activeTime < timer - activeDelay) && !(activeTime >= timer + activeDelay) && activeID == pID) {
				doingCorrect = true;
				KeepOnDancing(true);
				// The error passed to the score is the time since the press, not its distance from
				// timePose: a press at timer 9.7 judged in the next frame at 9.72 gives 0.02.
				ScoreManager.AddScoreByError(Mathf.Abs(activeTime - timer));
				releasedActionGuides.RemoveAt(0);
				actionGuide.OnCorrectPoint();
				actionGuide.DestroyAction();
			} else if (!(timer <= pTime + activeDelay)) {
				doingCorrect = false;
				KeepOnDancing(false);
				ScoreManager.PlayerMiss();
				releasedActionGuides.RemoveAt(0);
				actionGuide.OffCorrectPoint();
				actionGuide.DestroyAction();
			}
		}
	}
	
	public new virtual void UpdateAnim() {
		if (animationsArray.length > 0) {
			object animationsCasted = animationsArray[0];
			if (!(animationsCasted is Animations)) animationsCasted = Boo.Lang.Runtime.RuntimeServices.Coerce(animationsCasted, typeof(Animations));
			Animations animations = (Animations) animationsCasted;
			float aTime = animations.animationTime;
			// At most one animation cue is consumed per frame, and its animationID indexes
			// animationSet, so it must be below that array's length. The clip is rewound even when
			// a miss holds the switch back, and configCurrentAnimIndex keeps it for the next hit.
			if (!(timer < aTime)) {
				animationsArray.RemoveAt(0);
				configCurrentAnimIndex = animations.animationID;
				animation.Rewind(animationSet[configCurrentAnimIndex]);
				if (doingCorrect) KeepOnDancing(true);
			}
		}
	}
	
	/// <summary>
	/// Starts a cross-fade to the scripted clip when keepOn is true or to clip 0 when false, and
	/// does nothing if that clip is already current. Resetting currentWeight to 0 means a switch in
	/// the middle of a fade ramps the new clip up from zero while the others keep fading from
	/// wherever they were.
	/// </summary>
	public new virtual void KeepOnDancing(bool keepOn) {
		if (keepOn) {
			if (currentAnimIndex != configCurrentAnimIndex) {
				previousAnim = currentAnim;
				currentAnimIndex = configCurrentAnimIndex;
				currentAnim = animationSet[currentAnimIndex];
				changeWeight = true;
				currentWeight = 0;
			}
		} else if (currentAnimIndex != 0) {
			previousAnim = currentAnim;
			currentAnimIndex = 0;
			currentAnim = animationSet[currentAnimIndex];
			animation.Rewind(currentAnim);
			changeWeight = true;
			currentWeight = 0;
		}
	}
	
	public new virtual void FixedUpdate() {
		if (changeWeight) {
			// Each fixed step lowers every other clip with weight above 0 by 0.01, sets
			// currentAnim to currentWeight and raises currentWeight by 0.01, so a full fade takes
			// about 100 fixed steps, about 2 seconds at a 0.02 s fixed step. FixedUpdate does not
			// run while timeScale is 0, so a pause also holds the fade.
			if (!(currentWeight >= 1)) {
				for (int i = 0; i < animationSet.Length; i++) if (animationSet[i] != currentAnim && !(animation[animationSet[i]].weight <= 0)) animation[animationSet[i]].weight = animation[animationSet[i]].weight - 0.01f;
				animation[currentAnim].weight = currentWeight;
				currentWeight += 0.01f;
			} else changeWeight = false;
		}
	}
	
	public new virtual void ProcessInput() {
		// Keys 1, 2 and the four arrows map to pose IDs 1 to 6. A new key is ignored while a press
		// is active. Key 7 pauses by freezing timeScale and the music, and key 8 resumes even then.
		if (Input.GetKeyDown(KeyCode.Alpha1) && !isActive) ActiveInputID(1); else if (Input.GetKeyDown(KeyCode.Alpha2) && !isActive) ActiveInputID(2); else if (Input.GetKeyDown(KeyCode.UpArrow) && !isActive) ActiveInputID(3); else if (Input.GetKeyDown(KeyCode.DownArrow) && !isActive) ActiveInputID(4); else if (Input.GetKeyDown(KeyCode.LeftArrow) && !isActive) ActiveInputID(5); else if (Input.GetKeyDown(KeyCode.RightArrow) && !isActive) ActiveInputID(6); else if (Input.GetKeyDown(KeyCode.Alpha7) && !isActive) {
			// Freezing timeScale also freezes timer, because Update adds scaled deltaTime.
			Time.timeScale = 0;
			AudioSource audioSource = (AudioSource) GameObject.Find("Logic").GetComponent("AudioSource");
			audioSource.Pause();
		} else if (Input.GetKeyDown(KeyCode.Alpha8)) {
			Time.timeScale = 1;
			AudioSource audioSource = (AudioSource) GameObject.Find("Logic").GetComponent("AudioSource");
			audioSource.Play();
		}
	}
	
	/// <summary>
	/// Every clip is set to loop, enabled and given weight 0, so all clips play at once and only
	/// their weights decide what is seen.
	/// </summary>
	public new virtual void SetupAnims() {
		AnimationState state;
		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(animation);
		while (enumerator.MoveNext()) {
			object stateCasted = enumerator.Current;
			if (!(stateCasted is AnimationState)) stateCasted = Boo.Lang.Runtime.RuntimeServices.Coerce(stateCasted, typeof(AnimationState));
			state = (AnimationState) stateCasted;
			state.wrapMode = WrapMode.Loop;
			UnityRuntimeServices.Update(enumerator, state);
			state.enabled = true;
			UnityRuntimeServices.Update(enumerator, state);
			state.weight = 0;
			UnityRuntimeServices.Update(enumerator, state);
		}
	}
	
	/// <summary>
	/// Records the press time and pose ID, shows texture id on the Active Area object, and blocks
	/// further presses through isActive until ResetActiveTime ends activeDelay seconds later. The
	/// id indexes that object's changeTextureList, so it needs entries 0 to 6.
	/// </summary>
	public new virtual void ActiveInputID(int id) {
		ChangeByInput changeByInput = (ChangeByInput) GameObject.Find("Active Area").GetComponent(typeof(ChangeByInput));
		activeTime = timer;
		activeID = id;
		changeByInput.ChangeTexture(id);
		isActive = true;
		StartCoroutine_Auto(ResetActiveTime());
	}
	
	public new virtual IEnumerator ResetActiveTime() {
		yield return new WaitForSeconds(activeDelay);
		// From here the press counts as no input: a -1 ID matches no pose in CheckPlayerPose, and
		// texture 0 is shown again.
		activeID = -1;
		ChangeByInput changeByInput = (ChangeByInput) GameObject.Find("Active Area").GetComponent(typeof(ChangeByInput));
		changeByInput.ChangeTexture(0);
		isActive = false;
	}
	
	/// <summary>
	/// Expects a TextAsset under Resources whose root element is Music, holding Poses/Pose (PoseID,
	/// TimePose), Animations/Animation (AnimationID, AnimationTime) and MusicLength/Length
	/// (MusicName, Second). Resources.Load returns null for a missing asset, so reading its text
	/// throws and startDance is never set.
	/// </summary>
	public new virtual void LoadDataFromXML(string fileName) {
		TextAsset xmlConfig = (TextAsset) Resources.Load(fileName);
		XmlDocument xmlDoc = new XmlDocument();
		// With no resolver, external entities and DTDs named in the file are not fetched.
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml(xmlConfig.text);
		XmlNodeList nodeMusics = xmlDoc.SelectNodes("Music");
		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(nodeMusics);
		while (enumerator.MoveNext()) {
			object nodeMusicCasted = enumerator.Current;
			if (!(nodeMusicCasted is XmlNode)) nodeMusicCasted = Boo.Lang.Runtime.RuntimeServices.Coerce(nodeMusicCasted, typeof(XmlNode));
			XmlNode nodeMusic = (XmlNode) nodeMusicCasted;
			// Only the main character reads poses and starts the music; other dancers take just
			// the animation cues and the length.
			if (mainCharacter) {
				System.Collections.IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(nodeMusic.SelectNodes("Poses"));
				UnityRuntimeServices.Update(enumerator, nodeMusic);
				while (enumerator2.MoveNext()) {
					object nodePosesCasted = enumerator2.Current;
					if (!(nodePosesCasted is XmlNode)) nodePosesCasted = Boo.Lang.Runtime.RuntimeServices.Coerce(nodePosesCasted, typeof(XmlNode));
					XmlNode nodePoses = (XmlNode) nodePosesCasted;
					System.Collections.IEnumerator enumerator3 = UnityRuntimeServices.GetEnumerator(nodePoses.SelectNodes("Pose"));
					UnityRuntimeServices.Update(enumerator2, nodePoses);
					while (enumerator3.MoveNext()) {
						object nodePoseCasted = enumerator3.Current;
						if (!(nodePoseCasted is XmlNode)) nodePoseCasted = Boo.Lang.Runtime.RuntimeServices.Coerce(nodePoseCasted, typeof(XmlNode));
						XmlNode nodePose = (XmlNode) nodePoseCasted;
						// A field missing from a Pose keeps its default of 0, and a repeated tag
						// leaves the last value. Cues are queued in file order and only the front
						// is checked, so the file must list them by ascending time.
						Poses poses = new Poses();
						System.Collections.IEnumerator enumerator4 = UnityRuntimeServices.GetEnumerator(nodePose.SelectNodes("PoseID"));
						UnityRuntimeServices.Update(enumerator3, nodePose);
						while (enumerator4.MoveNext()) {
							object nodePoseIDCasted = enumerator4.Current;
							if (!(nodePoseIDCasted is XmlNode)) nodePoseIDCasted = Boo.Lang.Runtime.RuntimeServices.Coerce(nodePoseIDCasted, typeof(XmlNode));
							XmlNode nodePoseID = (XmlNode) nodePoseIDCasted;
							poses.poseID = UnityBuiltins.parseInt(nodePoseID.InnerText);
							UnityRuntimeServices.Update(enumerator4, nodePoseID);
						}
						System.Collections.IEnumerator enumerator5 = UnityRuntimeServices.GetEnumerator(nodePose.SelectNodes("TimePose"));
						UnityRuntimeServices.Update(enumerator3, nodePose);
						while (enumerator5.MoveNext()) {
							object nodeTimePoseCasted = enumerator5.Current;
							if (!(nodeTimePoseCasted is XmlNode)) nodeTimePoseCasted = Boo.Lang.Runtime.RuntimeServices.Coerce(nodeTimePoseCasted, typeof(XmlNode));
							XmlNode nodeTimePose = (XmlNode) nodeTimePoseCasted;
							poses.timePose = UnityBuiltins.parseFloat(nodeTimePose.InnerText);
							UnityRuntimeServices.Update(enumerator5, nodeTimePose);
						}
						posesArray.Add(poses);
					}
				}
				// Pose total for ScoreManager, taken before any pose is consumed.
				ScoreManager.playingMusicTotalPose = posesArray.length;
			}
			System.Collections.IEnumerator enumerator6 = UnityRuntimeServices.GetEnumerator(nodeMusic.SelectNodes("Animations"));
			UnityRuntimeServices.Update(enumerator, nodeMusic);
			while (enumerator6.MoveNext()) {
				object nodeAnimationsCasted = enumerator6.Current;
				if (!(nodeAnimationsCasted is XmlNode)) nodeAnimationsCasted = Boo.Lang.Runtime.RuntimeServices.Coerce(nodeAnimationsCasted, typeof(XmlNode));
				XmlNode nodeAnimations = (XmlNode) nodeAnimationsCasted;
				System.Collections.IEnumerator enumerator7 = UnityRuntimeServices.GetEnumerator(nodeAnimations.SelectNodes("Animation"));
				UnityRuntimeServices.Update(enumerator6, nodeAnimations);
				while (enumerator7.MoveNext()) {
					object nodeAnimationCasted = enumerator7.Current;
					if (!(nodeAnimationCasted is XmlNode)) nodeAnimationCasted = Boo.Lang.Runtime.RuntimeServices.Coerce(nodeAnimationCasted, typeof(XmlNode));
					XmlNode nodeAnimation = (XmlNode) nodeAnimationCasted;
					Animations animations = new Animations();
					System.Collections.IEnumerator enumerator8 = UnityRuntimeServices.GetEnumerator(nodeAnimation.SelectNodes("AnimationID"));
					UnityRuntimeServices.Update(enumerator7, nodeAnimation);
					while (enumerator8.MoveNext()) {
						object nodeAnimationIDCasted = enumerator8.Current;
						if (!(nodeAnimationIDCasted is XmlNode)) nodeAnimationIDCasted = Boo.Lang.Runtime.RuntimeServices.Coerce(nodeAnimationIDCasted, typeof(XmlNode));
						XmlNode nodeAnimationID = (XmlNode) nodeAnimationIDCasted;
						animations.animationID = UnityBuiltins.parseInt(nodeAnimationID.InnerText);
						UnityRuntimeServices.Update(enumerator8, nodeAnimationID);
					}
					System.Collections.IEnumerator enumerator9 = UnityRuntimeServices.GetEnumerator(nodeAnimation.SelectNodes("AnimationTime"));
					UnityRuntimeServices.Update(enumerator7, nodeAnimation);
					while (enumerator9.MoveNext()) {
						object nodeAnimationTimeCasted = enumerator9.Current;
						if (!(nodeAnimationTimeCasted is XmlNode)) nodeAnimationTimeCasted = Boo.Lang.Runtime.RuntimeServices.Coerce(nodeAnimationTimeCasted, typeof(XmlNode));
						XmlNode nodeAnimationTime = (XmlNode) nodeAnimationTimeCasted;
						animations.animationTime = UnityBuiltins.parseFloat(nodeAnimationTime.InnerText);
						UnityRuntimeServices.Update(enumerator9, nodeAnimationTime);
					}
					animationsArray.Add(animations);
				}
			}
			System.Collections.IEnumerator enumerator10 = UnityRuntimeServices.GetEnumerator(nodeMusic.SelectNodes("MusicLength"));
			UnityRuntimeServices.Update(enumerator, nodeMusic);
			while (enumerator10.MoveNext()) {
				object nodeMusicLengthCasted = enumerator10.Current;
				if (!(nodeMusicLengthCasted is XmlNode)) nodeMusicLengthCasted = Boo.Lang.Runtime.RuntimeServices.Coerce(nodeMusicLengthCasted, typeof(XmlNode));
				XmlNode nodeMusicLength = (XmlNode) nodeMusicLengthCasted;
				System.Collections.IEnumerator enumerator11 = UnityRuntimeServices.GetEnumerator(nodeMusicLength.SelectNodes("Length"));
				UnityRuntimeServices.Update(enumerator10, nodeMusicLength);
				while (enumerator11.MoveNext()) {
					object nodeLengthCasted = enumerator11.Current;
					if (!(nodeLengthCasted is XmlNode)) nodeLengthCasted = Boo.Lang.Runtime.RuntimeServices.Coerce(nodeLengthCasted, typeof(XmlNode));
					XmlNode nodeLength = (XmlNode) nodeLengthCasted;
					if (mainCharacter) {
						System.Collections.IEnumerator enumerator12 = UnityRuntimeServices.GetEnumerator(nodeLength.SelectNodes("MusicName"));
						UnityRuntimeServices.Update(enumerator11, nodeLength);
						while (enumerator12.MoveNext()) {
							object nodeMusicNameCasted = enumerator12.Current;
							if (!(nodeMusicNameCasted is XmlNode)) nodeMusicNameCasted = Boo.Lang.Runtime.RuntimeServices.Coerce(nodeMusicNameCasted, typeof(XmlNode));
							XmlNode nodeMusicName = (XmlNode) nodeMusicNameCasted;
							// Each MusicName found starts that song through the MusicList on the
							// Logic object.
							MusicList musicList = (MusicList) GameObject.Find("Logic").GetComponent(typeof(MusicList));
							musicList.PlaySong(nodeMusicName.InnerText);
							UnityRuntimeServices.Update(enumerator12, nodeMusicName);
						}
					}
					System.Collections.IEnumerator enumerator13 = UnityRuntimeServices.GetEnumerator(nodeLength.SelectNodes("Second"));
					UnityRuntimeServices.Update(enumerator11, nodeLength);
					while (enumerator13.MoveNext()) {
						object nodeSecondCasted = enumerator13.Current;
						if (!(nodeSecondCasted is XmlNode)) nodeSecondCasted = Boo.Lang.Runtime.RuntimeServices.Coerce(nodeSecondCasted, typeof(XmlNode));
						XmlNode nodeSecond = (XmlNode) nodeSecondCasted;
						musicLength = UnityBuiltins.parseInt(nodeSecond.InnerText);
						UnityRuntimeServices.Update(enumerator13, nodeSecond);
					}
				}
			}
		}
		// Set last, so Update does nothing until the whole file has been read.
		startDance = true;
	}
	
	public new virtual void Main() {
	}
}
