/*
 * Drives one dancing character through a song described by an XML resource. Start loads timed pose
 * and animation cues into queues, then Update advances a song timer and, each frame, pops the cues
 * whose time has come. For the main character, a pose cue first spawns an action guide ahead of
 * its time, then moves to a released queue and is scored when its time arrives. Animation cues
 * pick the next clip from animationSet, KeepOnDancing sets it as the target and FixedUpdate
 * cross-fades the weights toward it. When the timer reaches the song length, the character returns
 * to clip 0 and the stage fades out.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using System.Collections;
using Boo.Lang;

using UnityScript;
using UnityScript.Lang;

[System.Serializable]
public class DanceDemo : MonoBehaviour
{
	/// <summary>
	/// Weight being ramped onto currentAnim during a cross-fade, rising from 0 toward 1 in steps of
	/// 0.01 per FixedUpdate.
	/// </summary>
	private float currentWeight;
	private bool changeWeight;

	private string currentAnim;
	private string previousAnim;
	/// <summary>
	/// Starts at -1 so the first KeepOnDancing(true) always differs from configCurrentAnimIndex and
	/// begins a cross-fade.
	/// </summary>
	private int currentAnimIndex= -1;
	/// <summary>
	/// Clip index set by the latest animation cue; KeepOnDancing(true) moves the character to it.
	/// </summary>
	private int configCurrentAnimIndex= 0;

	/// <summary>
	/// Only ever set to true in this class; UpdateAnim switches clips only while it holds.
	/// </summary>
	private bool doingCorrect = true;

	private float timer;
	public bool mainCharacter;
	public System.String[] animationSet;
	public float activeDelay = 0.5f;

	public string configFile;
	/// <summary>
	/// Pose cues in XML order. Only the front item is tested, so a cue listed before an
	/// earlier-timed one holds back the rest.
	/// </summary>
	private UnityScript.Lang.Array posesArray = new UnityScript.Lang.Array();
	private UnityScript.Lang.Array animationsArray = new UnityScript.Lang.Array();

	private float activeTime;
	private bool isActive;
	private bool endOfMusic;

	private bool startDance = false;
	private int activeID = -1;
	private float musicLength;
	
	private bool onActionGuide;
	/// <summary>
	/// Poses whose guide has been spawned but not yet scored; CheckPlayerPose consumes them from
	/// the front.
	/// </summary>
	private UnityScript.Lang.Array releasedActionGuides = new UnityScript.Lang.Array();
	
	private int correctInARow;
	
	/// <summary>
	/// LoadDataFromXML must run first because it fills the queues, sets musicLength and raises
	/// startDance. SetupAnims zeroes every weight, so clip 0 is then given full weight.
	/// </summary>
	public void Start()
	{
		LoadDataFromXML(configFile);
		if(mainCharacter) ScoreManager.InitGamePlay();
		SetupAnims();
		currentAnim = animationSet[0];
		animation[currentAnim].weight = 1;
	}
	
	public void Update()
	{
		if(startDance){
			// Once the song length is reached this branch runs every frame, but endOfMusic makes
			// the reset and fade happen once, and the timer no longer advances.
			if(timer>=musicLength){
				if(!endOfMusic){
					KeepOnDancing(false);

					endOfMusic = true;

					var stageInOut = (StageInOut)(GameObject.Find("Logic").GetComponent("StageInOut"));
					stageInOut.FadeOut();
				}
			}else{
				// Only the main character spawns guides, scores poses and reads keys; other
				// dancers just follow animation cues.
				if(mainCharacter){
					GenerateActionGuide();
					CheckPlayerPose();
					ProcessInput();
				}
				
				UpdateAnim();
				
				// The timer advances after the checks, so cues due at time 0 fire on the first
				// frame.
				timer += Time.deltaTime;
			}
		}
	}
	
	public void GenerateActionGuide()
	{
		if(posesArray.length==0) return;
		var pose = (Poses)posesArray[0];
		float poseID = pose.poseID;
		float timePose = pose.timePose;

		var generateAction = (GenerateAction)(GameObject.Find("Action Guide").GetComponent(typeof(GenerateAction)));
		float moveTime = generateAction.GetMoveTime();
		// The guide is spawned early by its travel time, shifted by activeDelay. For example, a
		// pose at 10 s with a 2 s move time and a 0.5 s delay spawns at 8.5 s.
		if(timer >= timePose-moveTime+activeDelay){
			generateAction.GenerateActionGuide((int)poseID);

			releasedActionGuides.push(posesArray[0]);
			posesArray.RemoveAt(0);
		}
	}
	
	public void CheckPlayerPose()
	{
		if(releasedActionGuides.length==0) return;
		var pose = (Poses)releasedActionGuides[0];
		float timePose = pose.timePose;

		var generateAction = (GenerateAction)(GameObject.Find("Action Guide").GetComponent(typeof(GenerateAction)));
		// A pose is scored activeDelay seconds before its own time, so timePose 10 with a 0.5 s
		// delay scores at 9.5 s. This branch reads no input and passes 0 to AddScoreByError.
		if(timer >= timePose-activeDelay){
			doingCorrect = true;
			KeepOnDancing(true);
			
			ScoreManager.AddScoreByError(0);
			releasedActionGuides.RemoveAt(0);
			
			generateAction.OnCorrectPoint();
			generateAction.DestroyAction();
		}
	}
	
	public void UpdateAnim()
	{
		if(animationsArray.length>0){
			var animations = (Animations)animationsArray[0];
			float animationTime = animations.animationTime;
			// Rewind restarts the cued clip from its first frame before KeepOnDancing makes it the
			// target.
			if(timer >= animationTime){
				animationsArray.RemoveAt(0);
				configCurrentAnimIndex = animations.animationID;
				animation.Rewind(animationSet[configCurrentAnimIndex]);
				
				if(doingCorrect) KeepOnDancing(true);
			}
		}
	}

	/// <summary>
	/// With true, targets the last cued clip; with false, returns to clip 0 and rewinds it. Nothing
	/// happens if the target is already current. A change resets currentWeight to 0 so FixedUpdate
	/// starts a new fade.
	/// </summary>
	public void KeepOnDancing(bool keepOn)
	{
		if(keepOn){
			if(currentAnimIndex != configCurrentAnimIndex){
				previousAnim = currentAnim;
				currentAnimIndex = configCurrentAnimIndex;
				currentAnim = animationSet[currentAnimIndex];
				
				changeWeight = true;
				currentWeight = 0;
			}
		}else{
			if(currentAnimIndex != 0){
				previousAnim = currentAnim;
				currentAnimIndex = 0;
				currentAnim = animationSet[currentAnimIndex];
				
				animation.Rewind(currentAnim);
				changeWeight = true;
				currentWeight = 0;
			}
		}
	}
	
	/// <summary>
	/// Each fixed step lowers every other clip whose weight is above 0 by 0.01, then sets the
	/// target to currentWeight and raises it by 0.01. A full fade takes about 100 steps, which is 2
	/// s at the default 0.02 s timestep.
	/// </summary>
	public void FixedUpdate(){
		if(changeWeight){
			if(currentWeight<1){
				for(int i=0;i<animationSet.Length;i++){
					if(animationSet[i]!=currentAnim && animation[animationSet[i]].weight > 0){
						 animation[animationSet[i]].weight -= 0.01f;
					}
				}
							
				animation[currentAnim].weight = currentWeight;
				currentWeight += 0.01f;
			}else{
				changeWeight = false;
			}
		}
	}
	
	/// <summary>
	/// The fixed cooldown blocks new input for activeDelay seconds after a key. Keys 7 and 8 pause
	/// and resume both the game time and the music; key 8 is taken even during the cooldown.
	/// </summary>
	public void ProcessInput()
	{
		// Keys map to input IDs 1-6, which are shown in the active area; the else-if chain handles
		// at most one key per frame.
		if(Input.GetKeyDown(KeyCode.Alpha1) && !isActive){
			ActiveInputID(1);
		}else if(Input.GetKeyDown(KeyCode.Alpha2) && !isActive){
			ActiveInputID(2);
		}else if(Input.GetKeyDown(KeyCode.UpArrow) && !isActive){
			ActiveInputID(3);
		}else if(Input.GetKeyDown(KeyCode.DownArrow) && !isActive){
			ActiveInputID(4);
		}else if(Input.GetKeyDown(KeyCode.LeftArrow) && !isActive){
			ActiveInputID(5);
		}else if(Input.GetKeyDown(KeyCode.RightArrow) && !isActive){
			ActiveInputID(6);
		}else if(Input.GetKeyDown(KeyCode.Alpha7) && !isActive){
			// A timeScale of 0 makes Time.deltaTime zero, so the dance timer and all cue checks
			// stop until key 8 is pressed.
			Time.timeScale = 0;

			AudioSource soundSource = (AudioSource)(GameObject.Find("Logic").GetComponent("AudioSource"));
			soundSource.Pause();
		}else if(Input.GetKeyDown(KeyCode.Alpha8)){
			Time.timeScale = 1;

			AudioSource soundSource = (AudioSource)(GameObject.Find("Logic").GetComponent("AudioSource"));
			soundSource.Play();
		}
	}

	/// <summary>
	/// ClampForever holds each clip on its last frame. All clips are enabled at weight 0, so what
	/// shows depends only on the weights.
	/// </summary>
	public void SetupAnims()
	{
		foreach(AnimationState aniState in animation)
		{
			aniState.wrapMode = WrapMode.ClampForever;
			aniState.enabled = true;
			aniState.weight = 0;
		}
	}
	
	/// <summary>
	/// Records the press time and ID, shows the matching texture and sets isActive. isActive blocks
	/// keys 1-7 in ProcessInput until ResetActiveTime clears it.
	/// </summary>
	public void ActiveInputID(int id)
	{
		var changeByInput = (ChangeByInput)(GameObject.Find("Active Area").GetComponent(typeof(ChangeByInput)));
		activeTime = timer;
		activeID = id;
		changeByInput.ChangeTexture(id);
		
		isActive = true;
		
		StartCoroutine(ResetActiveTime());
	}
	
	/// <summary>
	/// WaitForSeconds follows Time.timeScale, so a pause also delays this reset.
	/// </summary>
	public IEnumerator ResetActiveTime()
	{
		yield return new WaitForSeconds(activeDelay);
		
		activeID = -1;
		var changeByInput = (ChangeByInput)(GameObject.Find("Active Area").GetComponent(typeof(ChangeByInput)));
		changeByInput.ChangeTexture(0);
		isActive = false;
	}

	public void LoadDataFromXML(string fileName)
	{
		var txtAsset = (TextAsset)Resources.Load(fileName);
		var doc = new XmlDocument();
		// A null resolver stops the parser from fetching external DTDs or entities.
		doc.XmlResolver = null;
		doc.LoadXml(txtAsset.text);
		
		// On the document node this matches only a root element named Music.
		var nodeList = doc.SelectNodes("Music");
		
		foreach(XmlNode nodeMusic in nodeList)
		{
			if(mainCharacter){
				foreach(XmlNode nodePoses in nodeMusic.SelectNodes("Poses"))
				{
					foreach(XmlNode nodePose in nodePoses.SelectNodes("Pose"))
					{
						var poses = new Poses();
						
						// If PoseID or TimePose is repeated, the last one wins.
						foreach(XmlNode nodePoseID in nodePose.SelectNodes("PoseID")){
							poses.poseID = UnityBuiltins.parseInt(nodePoseID.InnerText);
						}
		
						foreach(XmlNode nodeTimePose in nodePose.SelectNodes("TimePose")){
							poses.timePose = UnityBuiltins.parseFloat(nodeTimePose.InnerText);
						}
		
						posesArray.Add(poses);
					}
				}
				
				// Total pose count for scoring, taken before any pose is consumed.
				ScoreManager.playingMusicTotalPose = posesArray.length;
			}
			
			foreach(XmlNode nodeAnimations in nodeMusic.SelectNodes("Animations"))
			{
				foreach(XmlNode nodeAnimation in nodeAnimations.SelectNodes("Animation"))
				{
					var animations = new Animations();
					
					foreach(XmlNode nodeAnimationID in nodeAnimation.SelectNodes("AnimationID"))
					{
						animations.animationID = UnityBuiltins.parseInt(nodeAnimationID.InnerText);
					}
		
					foreach(XmlNode nodeAnimationTime in nodeAnimation.SelectNodes("AnimationTime"))
					{
						animations.animationTime = UnityBuiltins.parseFloat(nodeAnimationTime.InnerText);
					}
					
					animationsArray.Add(animations);
				}
			}
			
			foreach(XmlNode nodeMusicLength in nodeMusic.SelectNodes("MusicLength"))
			{
				foreach(XmlNode nodeLength in nodeMusicLength.SelectNodes("Length"))
				{
					if(mainCharacter){
						foreach(XmlNode nodeMusicName in nodeLength.SelectNodes("MusicName"))
						{
							// The main character starts the song while the file is read, so the
							// music and the dance timer begin together in Start.
							var musicList = (MusicList)(GameObject.Find("Logic").GetComponent(typeof(MusicList)));
							musicList.PlaySong(nodeMusicName.InnerText);
						}
					}
					
					foreach(XmlNode nodeSecond in nodeLength.SelectNodes("Second"))
					{
						// Song length in seconds, parsed as an integer and stored as a float.
						this.musicLength = UnityBuiltins.parseInt(nodeSecond.InnerText);
					}
				}
			}
		}
		
		// Set after loading so that Update begins timing only once the queues are filled; it is
		// set even if no Music node was found.
		startDance = true;
	}
}
