/*
 * Wraps the platform sender from PushFactory behind calls that fill in fixed arguments. Every call
 * uses the key owner, and the two shorter SendPushMessage overloads also supply a default action.
 * Each call is skipped while client is null. Completion codes come back through IPushListener and
 * are raised as SendComplete.
 */
using System;
using OblaRex.Interface;
using OblaRex.Objects;

namespace OblaRex.Core
{
	public class PushSender : Interface.IPushListener
	{
		#region Client Related
		IPushSender client;
		public PushSender(string locale)
		{
			this.client = PushFactory.GetPlatform(this);
			if(client != null)
				client.Init(locale);
		}
		public void Initialize(string userId)
		{
			if(client != null)
				client.Initialize("owner", userId);
		}
		public void Terminate()
		{
			if(client != null)
				client.Terminate("owner");
		}
		
		public void SendPushMessage(string message, string userId)
		{
			if(client != null)
				client.SendPushMessage(message, "owner", userId, "br.com.evvirel.agility.RECEIVE");
		}
		public void SendPushMessage(string message, string userId, String data)
		{
			if(client != null)
				client.SendPushMessage(message, "owner", userId, "br.com.evvirel.agility.RECEIVE", data);
		}
		/// <summary>
		/// Takes data before action but passes action before data to the client.
		/// </summary>
		public void SendPushMessage(string message, string userId, String data, string action)
		{
			if(client != null)
				client.SendPushMessage(message, "owner", userId, action, data);
		}
		
		public void SetPushEnabled(bool isPushEnabled)
		{
			if(client != null)
				client.SetPushEnabled(isPushEnabled);
		}
                
                public void SetAppEnabled()
                {
                    if(client != null)
                        client.SetAppEnabled();
                }
		#endregion
		
		#region Listener Related
		/// <summary>
		/// Starts with an empty handler, so raising it needs no null check.
		/// </summary>
		public event EventHandler<MessageEventArgs> SendComplete = delegate{};
                
                /// <summary>
                /// Explicit, so only code holding an IPushListener, such as the platform listener,
                /// can raise the event.
                /// </summary>
                void IPushListener.FireSendComplete(int returnCode)
                {
                    MessageEventArgs args = new MessageEventArgs();
                    args.ReturnCode = returnCode;
                    this.SendComplete(this, args);
                }
		#endregion
	}
}
