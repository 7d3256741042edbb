/*
 * Keeps one persistent push manager, which creates the PushSender on the first Awake and forwards
 * user setup, removal and sending to it. NotificationReceived starts a coroutine that waits until
 * isAllowed is true again. Update sets it back once a scene other than index 0 is loaded.
 */
using UnityEngine;
using System.Collections;
using OblaRex.Core;
using OblaRex.Objects;
using Object = UnityEngine.Object;
using System;

/// <summary>
/// Attribute taking a Type argument; its constructor stores nothing.
/// </summary>
public sealed class MonoPInvokeCallbackAttribute : Attribute
{
    public MonoPInvokeCallbackAttribute(Type type) { }
}

public class PushManager : MonoBehaviour
{
	public static PushManager Instance;
	
	private PushSender pushSender;
	
	bool isAllowed = true;

	#region unity
	void Awake ()
	{
		if (Instance) {
			Object.DestroyImmediate (this.gameObject);
		} else {
			Object.DontDestroyOnLoad (this.gameObject);
			Instance = this;
			
			if (this.pushSender == null) {
				Debug.Log ("Starting PushManager");
				// The language enum name becomes the channel that the Android sender subscribes to
				// in Init.
				this.pushSender = new PushSender (Application.systemLanguage.ToString());
				this.pushSender.SendComplete += HandleSendComplete;
			}
		}
	}

	void Update ()
	{
		if (!isAllowed && Application.loadedLevel != 0) {
			isAllowed = true;
		}
	}
	
	#endregion

	#region push
	public void InitializeUser (string userId)
	{
		Debug.Log ("Initializing User");
						if (this.pushSender != null) {
								this.pushSender.Initialize (userId);
						}
	}

	public void RemoveUser ()
	{
						if (this.pushSender != null) {
								this.pushSender.Terminate ();
						}
	}

	public void SendPush (string message, string userId)
	{
						if (this.pushSender != null) {
								this.pushSender.SendPushMessage (message, userId);
						}
	}

        public void SetAppEnabled()
        {
        }

	public void HandleSendComplete (object sender, EventArgs args)
	{
						Debug.Log ("SETUP REALIZADO COM SUCESSO");
	}
	#endregion
	
	#region push received
	IEnumerator NotificationReceivedAsync (string json)
	{
		isAllowed = false;
		while (!isAllowed) {
			// The wait is shorter than a frame, so the loop in effect checks once per frame.
			yield return new WaitForSeconds (0.00001f);
		}
	}

	public void NotificationReceived (string json)
	{
		Debug.Log ("Notification Received " + json);
		StartCoroutine (NotificationReceivedAsync (json));
	}

	public void SilentNotificationReceived(string message){
		Debug.Log("SilentNotificationReceived " + message);
                
		// Writes PlayerPrefs to disk at once.
		PlayerPrefs.Save ();
	}

	#endregion
}
