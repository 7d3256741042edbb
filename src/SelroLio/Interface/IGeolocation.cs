namespace SelroLio.Interface
{
	#if UNITY_ANDROID
	/// <summary>
	/// Geo location interface</summary>
	interface IGeolocation {

		/// <summary>
		/// Init service</summary>
		void Init();
		/// <summary>
		/// Gets the location.</summary>
		/// <param name="location">Location. City & Country</param>
		void GetLocation(string location);
		/// <summary>
		/// Gets the location.</summary>
		/// <param name="latitude">Latitude.</param>
		/// <param name="longitude">Longitude.</param>
		void GetLocation(double latitude, double longitude);
	}
	#endif
}
