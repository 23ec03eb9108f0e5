/*
 * Turns a GUI texture into a login button. A finger release inside it starts a Facebook login, and
 * a successful login shows the connected banner, then records and saves a flag through
 * DataManager.
 */
using System;
using System.Linq;
using UnityEngine;

using UnityScript;
using UnityScript.Lang;

[System.Serializable]
public class FacebookBtn : MonoBehaviour
{
	/// <summary>
	/// Wraps a plain method as the callback object that FacebookGD.Connect takes; Call ignores its
	/// arguments and returns null.
	/// </summary>
	private class CallableAction : Boo.Lang.ICallable
	{
		private readonly Action action;

		public CallableAction(Action action)
		{
			this.action = action;
		}

		public object Call(object[] args)
		{
			action();
			return null;
		}
	}

	/// <summary>
	/// The handler is subscribed only while the button is enabled, so a disabled button ignores
	/// touches.
	/// </summary>
	public void OnEnable ()
	{
		FingerGestures.OnFingerUp += FingerGestures_OnFingerUp;
	}
	
	public void OnDisable ()
	{
		// Unsubscribe from events
		FingerGestures.OnFingerUp -= FingerGestures_OnFingerUp;
	}
	
	public void FingerGestures_OnFingerUp (int fingerIndex, Vector2 fingerPos, float timeHeldDown)
	{
		if(guiTexture.HitTest(new Vector3(fingerPos.x, fingerPos.y, 0)))
		{
			// When offline, Connect returns false without calling back, so the tap has no effect.
			FacebookGD.Connect(new CallableAction(LoginSucceeded), new CallableAction(LoginFailed));
		}
	}

	public void LoginSucceeded ()
	{
		var bannerGO = GameObject.Find("BannerConnected");
		var banner = (BannerPopup)bannerGO.GetComponent(typeof(BannerPopup));
		banner.Show();
		
		DataManager.Record("th.co.dralano.gesturedance.set2", 1);
		DataManager.SaveData();
	}
	
	public void LoginFailed () { }
}
