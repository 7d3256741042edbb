namespace SelroLio.Interface
{
	#if UNITY_ANDROID
	/// <summary>
	/// Geo listener.</summary>
	interface IGeoListener {

		/// <summary>
		/// Fires the location complete.</summary>
		/// <param name="returnCode">Return code.</param>
		/// <param name="json">Json.</param>
		void FireLocationComplete (int returnCode, string json);
	}
	#endif
}
