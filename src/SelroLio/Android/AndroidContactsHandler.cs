/*
 * Sends geocoding lookups, by place text or by coordinates, to a Java class through Unity's
 * Android bridge. Each lookup fetches the current activity and calls the static Java getLocation
 * with that activity, a callback proxy, the query and a trailing 1, then disposes the bridge
 * objects. The Java side answers through the GeocoderListener proxy. That proxy passes the return
 * code and JSON on to the IGeoListener given to the constructor. Init does nothing here.
 */
using UnityEngine;
using SelroLio.Interface;

namespace SelroLio.Android {
    internal class AndroidGeocoderHandler : IGeolocation {
        private AndroidJavaObject contactsHandler;
        private GeocoderListener listener;

        /// <summary>
        /// The listener is wrapped once, so both GetLocation overloads hand the Java side the same
        /// proxy object.
        /// </summary>
        public AndroidGeocoderHandler(IGeoListener listener) {
            this.listener = new GeocoderListener(listener);
        }

        public void Init() {
        }

        public void GetLocation(string location) {
            Debug.Log("GetLocation From Unity To Android " + location);
            // The using blocks release the bridge references to UnityPlayer and the activity when
            // the call returns; the Java class handle is disposed explicitly instead.
            using (AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
                using (AndroidJavaObject mainActivity = playerClass.GetStatic<AndroidJavaObject>("currentActivity")) {
                    AndroidJavaClass aar = new AndroidJavaClass("br.com.evvirel.unitygeocoder.GeocoderHandler");
                    aar.CallStatic("getLocation", mainActivity, listener, location, 1);
                    aar.Dispose();
                }
            }
        }

        public void GetLocation(double latitude, double longitude) {
            Debug.Log("GetLocation From Unity To Android " + latitude + " " + longitude);
            using (AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
                using (AndroidJavaObject mainActivity = playerClass.GetStatic<AndroidJavaObject>("currentActivity")) {
                    AndroidJavaClass aar = new AndroidJavaClass("br.com.evvirel.unitygeocoder.GeocoderHandler");
                    aar.CallStatic("getLocation", mainActivity, listener, latitude, longitude, 1);
                    aar.Dispose();
                }
            }
        }
    }

    /// <summary>
    /// Unity proxy that stands in for the named Java interface, so Java code can call back into C#.
    /// </summary>
    internal class GeocoderListener : AndroidJavaProxy {
        private IGeoListener listener;

        internal GeocoderListener(IGeoListener listener) : base("br.com.evvirel.unitygeocoder.IGeocoderListener") {
            this.listener = listener;
        }

        /// <summary>
        /// The Java side calls this by name through the proxy, so its name and parameters must
        /// match the Java interface method, even though no C# code calls it.
        /// </summary>
        private void onComplete(int returnCode, string json) {
            listener.FireLocationComplete(returnCode, json);
        }
    }
}
