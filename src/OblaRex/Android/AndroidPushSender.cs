/*
 * Bridges push messaging to a Java object through Unity's Android interop. The constructor builds
 * that object from the current activity and a proxy listener, and each interface method forwards
 * its arguments to the Java method of the matching name. The push-enabled choice is kept in
 * PlayerPrefs as 1 or 0 and replayed on construction. Java reports completion through
 * PushListener.onComplete, which passes the code on.
 */
using UnityEngine;

namespace OblaRex.Android
{
	class AndroidPushSender : Interface.IPushSender
	{
		private AndroidJavaObject pushSender;
		
		public AndroidPushSender (Interface.IPushListener listener)
		{
			Debug.Log("Starting AndroidPushHandler");
            AndroidJavaClass unity = new AndroidJavaClass(Utils.UnityActivityClassName);
            AndroidJavaObject cAct = unity.GetStatic<AndroidJavaObject>("currentActivity");
            
			this.pushSender = new AndroidJavaObject(Utils.AndroidClassName, cAct, new PushListener(listener));
			// The activity and class handles are needed only to build the Java object, so their
			// references are released here.
			cAct.Dispose();
			unity.Dispose();
			this.pushSender.Call("setLogEnabled", true);
			
			// Only a saved choice is replayed; with no key, setPushEnabled is not called.
			if (PlayerPrefs.HasKey("isPushEnabled")) {
				this.SetPushEnabled( (PlayerPrefs.GetInt("isPushEnabled") == 1) ? true : false );
			}
			Debug.Log("AndroidPushHandler started");
		}
		
		#region IPushSender members
		public void Init(string channel)
		{
			this.pushSender.Call("subscribe", channel);
		}

		public void Initialize(string key, string value)
		{
			Debug.Log("Initializing Android PushSender " + key + " - " + value);
			this.pushSender.Call("initialize", key, value);
		}
		
		public void Terminate(string key)
		{
			Debug.Log("Terminating Android PushSender " + key);
			this.pushSender.Call("terminate", key);
		}

		public void SendPushMessage(string message, string key, string userId, string action)
		{
			Debug.Log("SendPushMessage " + message);
			this.pushSender.Call("sendPushMessage", message, key, userId, action);
		}
		public void SendPushMessage(string message, string key, string userId, string action, string data)
		{
			Debug.Log("SendPushMessage " + message);
			this.pushSender.Call("sendPushMessage", message, key, userId, action, data);
		}
		
		public void SetPushEnabled(bool isPushEnabled)
		{
			this.pushSender.Call("setPushEnabled", isPushEnabled);

			PlayerPrefs.SetInt("isPushEnabled", isPushEnabled ? 1 : 0);
			
			Debug.Log("SetPushEnabled " + isPushEnabled);
		}
                
                public void SetAppEnabled()
                {
                }
		#endregion
	}
	
	/// <summary>
	/// Java calls onComplete on this proxy by method name, so its name and int parameter must match
	/// the interface named in Utils.
	/// </summary>
	class PushListener : AndroidJavaProxy
	{
		private Interface.IPushListener listener;
		internal PushListener (Interface.IPushListener listener) : base(Utils.UnityListenerClassName)
		{
			this.listener = listener;
		}
		
		void onComplete (int returnCode)
		{
			this.listener.FireSendComplete(returnCode);
		}
	}
}
