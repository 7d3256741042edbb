/*
 * Java class names the Android geocoder bridge builds and implements, kept internal to this
 * assembly.
 */
using System;

namespace SelroLio.Android
{
	internal class Utils
	{
		public const String UnityActivityClassName = "com.unity3d.player.UnityPlayer";
		public const String AndroidGeocoderClassName = "br.com.evvirel.unitygeocoder.GeocoderHandler";
		public const String UnityListenerClassName = "br.com.evvirel.unitygeocoder.IGeocoderListener";
	}

}
