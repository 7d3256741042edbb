// Stand-in for the Java geocoder plug-in br.com.evvirel.unitygeocoder.GeocoderHandler (no geocoding service on this machine): answers onComplete(0, the request as JSON).
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace br.com.evvirel.unitygeocoder
{
    public class GeocoderHandler
    {
        public static void getLocation(android.app.Activity activity, AndroidJavaProxy listener, string location, int maxResults) =>
            listener.Invoke("onComplete", new object[] { 0, JsonSerializer.Serialize(new Dictionary<string, object> { ["location"] = location }) });

        public static void getLocation(android.app.Activity activity, AndroidJavaProxy listener, double latitude, double longitude, int maxResults) =>
            listener.Invoke("onComplete", new object[] { 0, JsonSerializer.Serialize(new Dictionary<string, object> { ["latitude"] = latitude, ["longitude"] = longitude }) });
    }
}
