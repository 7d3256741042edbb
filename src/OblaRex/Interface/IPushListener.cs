namespace OblaRex.Interface
{
	#if UNITY_ANDROID
	/// <summary>
	/// Push listener.</summary>
	interface IPushListener {

		/// <summary>
		/// Fires the send complete.</summary>
		/// <param name="returnCode">Return code.</param>
		void FireSendComplete (int returnCode);
	}
	#endif
}
