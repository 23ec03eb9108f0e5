/*
 * Static helper around the Facebook plugin. Init hooks the login events and starts the Android
 * SDK, and Connect starts a login with two callbacks kept in static fields. The Post methods
 * publish a first-play message, an achievement or a screenshot. Each post needs a network
 * connection and the LogInFB preference, which only a successful login sets, so earlier posts are
 * skipped and return false. Init must run before Connect for the callbacks to arrive, and Destroy
 * unhooks them.
 */
using System;
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class FacebookGD : ScriptableObject
{
	private static string APPID = "YOUR_FACEBOOK_APP_ID";
	/// <summary>
	/// Permissions requested at login, including posting.
	/// </summary>
	private static string[] PERMISSION = new string[]{"user_status", "publish_actions"};
	private static string LINK = "https://www.social.example/dancegame";
	private static string LINKNAME = "Gesture Dance | Game on iOS/Android";
	private static string CAPTION = "UNLEASH YOUR STEPS THROUGH GESTURES IN STUNNING 3D ENVIRONMENT. Unlock all achievements " +
		"and become DANCING SUPERSTAR!";
	/// <summary>
	/// Set by each post method just before PostToWall reads them.
	/// </summary>
	private static string message;
	private static string iconURL;

	//callback
	private static ICallable callBackSucceeded;
	private static ICallable callBackFailed;

	public static void Init(){
		FacebookManager.loginSucceededEvent += LoggedInSucceeded;
		FacebookManager.loginFailedEvent += LoggedInFailed;
		FacebookAndroid.init(APPID);
	}

	public static void Destroy(){
		FacebookManager.loginSucceededEvent -= LoggedInSucceeded;
		FacebookManager.loginFailedEvent -= LoggedInFailed;
	}

	//! --- call function ---//
	//! login to the facebook
	public static bool Connect(ICallable succeeded, ICallable failed)
	{
		// Callbacks are stored only when a login actually starts; when offline, false is returned
		// and the previous callbacks remain.
		if(Application.internetReachability != NetworkReachability.NotReachable){
			callBackSucceeded = succeeded;
			callBackFailed = failed;
			FacebookAndroid.loginWithRequestedPermissions(PERMISSION);
			return true;
		}else{
			return false;
		}
	}

	//! post user first play
	public static void PostStartGame(){
		// Posts only once: the HavePlayedOnce key is written after the first post and blocks later
		// ones.
		if(IsReadyToPost() && !PlayerPrefs.HasKey("HavePlayedOnce")){
			message = "I have started playing Gesture on iOS/Android. Why don't you come and join us!";
			iconURL = "http://www.dancegame.example/download/icon.png";
			PostToWall();
			
			PlayerPrefs.SetInt("HavePlayedOnce",1);
		}
	}

	//! post our current screen
	public static bool PostScreenshot(){
		if(!IsReadyToPost())
			return false;

		//take screenshot
		Texture2D myTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		myTexture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, false);
		// Encodes at quality 75, and the texture is freed before the upload starts.
		var jpg = new JPGEncoder(myTexture, 75f);
		jpg.doEncoding();
		byte[] screenshot = jpg.GetBytes();
		
		DestroyObject(myTexture);
		
		Facebook.instance.postImage(screenshot,
									"This is my dance on stage for iOS/Android. Wanna dance too? Download now!",
									CompleteHandler);
		
		return true;
	}

	//! post achievement user get
	public static bool PostAchievement(int achievementID){
		if(!IsReadyToPost())
			return false;
		
		string achievementName = null;
		string achievementMsg = null;
		string achievementNumb = null;
		
		// IDs 1-5 choose the text. Any other ID leaves the strings null, and concatenation treats
		// null as empty.
		switch(achievementID){
			case 1:
				achievementName = "The First Step";
				achievementMsg = "I have taken the first step to become dancing star";
				achievementNumb = "1";
				break;
			case 2:
				achievementName = "Stage Master";
				achievementMsg = "I left the stage with 5 stars, people at the show will never forget me";
				achievementNumb = "2";
				break;
			case 3:
				achievementName = "Perfectionist";
				achievementMsg = "I rock the stage with no mistake. I am a perfectionist!";
				achievementNumb = "3";
				break;
			case 4:
				achievementName = "Starlet";
				achievementMsg = "I have made 5-star dancing for 3 stages, soon I will rock the world with my dance";
				achievementNumb = "4";
				break;
			case 5:
				achievementName = "Dancing Star";
				achievementMsg = "I am the best dancer of the world, I am the DANCING STAR!";
				achievementNumb = "5";
				break;
		}

		message = "I have completed " + achievementName + " achievement. " + achievementMsg;
		iconURL = "http://www.dancegame.example/download/icon-"+achievementNumb+".png";
		PostToWall();
		
		return true;
	}

	//! --- private function ---//
	private static void LoggedInSucceeded() {
		// The LogInFB preference written here is what IsReadyToPost checks.
		callBackSucceeded.Call(new object[0]);
		
		PlayerPrefs.SetInt("LogInFB",1);
	}

	private static void LoggedInFailed( string error ) {
		// The error text is passed to the callback as its only argument.
		callBackFailed.Call(new object[]{ error });
	}

	private static void PostToWall(){
		Facebook.instance.postMessageWithLinkAndLinkToImage(message,
												LINK,
												LINKNAME,
												iconURL,
												CAPTION,
												CompleteHandler);
	}

	/// <summary>
	/// Shared completion handler for all posts: logs the error, or logs the result object on
	/// success.
	/// </summary>
	private static void CompleteHandler(string error, object obj){
		if( error != null )
			Debug.LogError(error);
		else
			ResultLogger.logObject(obj);
	}

	private static bool IsReadyToPost(){
		return Application.internetReachability != NetworkReachability.NotReachable && PlayerPrefs.HasKey("LogInFB");
	}
}
