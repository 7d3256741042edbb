using System;

namespace OblaRex.Interface
{
	#if UNITY_ANDROID
	/// <summary>
	/// Push sender.
	/// </summary>
	interface IPushSender {

		/// <summary>
		/// Init the push with the locale.
		/// </summary>
		void Init(string locale);

		/// <summary>
		/// Initialize the specified key and value.
		/// </summary>
		void Initialize(string key, string value);

		/// <summary>
		/// Terminate the specified key.
		/// </summary>
		void Terminate(string key);

		/// <summary>
		/// Send push message to other device for id
		/// </summary>
		/// <param name="message">Message.</param>
		/// <param name="key">Key.</param>
		/// <param name="userId">User identifier.</param>
		/// <param name="action">Action.</param>
		void SendPushMessage (string message, string key, string userId, string action);

		/// <summary>
		/// Sends the push message.
		/// </summary>
		/// <param name="message">Message.</param>
		/// <param name="key">Key.</param>
		/// <param name="userId">User identifier.</param>
		/// <param name="action">Action.</param>
		/// <param name="data">Data.</param>
		void SendPushMessage (string message, string key, string userId, string action, string data);

		/// <summary>
		/// Sets the push enabled.
		/// </summary>
		/// <param name="isPushEnabled">If set to <c>true</c> is push enabled.</param>
		void SetPushEnabled(bool isPushEnabled);

		/// <summary>
		/// Sets the app enabled.
		/// </summary>
		void SetAppEnabled();
	}
	#endif
}
