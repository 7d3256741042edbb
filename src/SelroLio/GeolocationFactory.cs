/*
 * Returns the geolocation handler; the shown code always builds the Android one.
 */
using UnityEngine;

namespace SelroLio
{
	class GeolocationFactory
	{

		public GeolocationFactory ()
		{
		}

		internal static Interface.IGeolocation GetPlatform (Interface.IGeoListener listener)
		{
			Debug.Log("Android");
			return new Android.AndroidGeocoderHandler(listener);
		}
	}
}
