/*
 * Public entry point for geolocation lookups. The constructor asks GeolocationFactory for a
 * platform client, passing itself as the listener, and calls Init only if a client came back.
 * Lookups pass straight to that client. Results return through FireLocationComplete, which packs
 * them into a MessageEventArgs and raises LocationComplete.
 */
using UnityEngine;
using SelroLio.Objects;
using SelroLio.Interface;

namespace SelroLio.Core {
    public class Geolocation : IGeoListener {
        /// <summary>
        /// Starts with an empty delegate, so Invoke works even when nothing has subscribed.
        /// </summary>
        public event System.EventHandler<MessageEventArgs> LocationComplete = delegate { };

        /// <summary>The platform geolocation client</summary>
        private IGeolocation client;

        public Geolocation() {
            client = GeolocationFactory.GetPlatform(this);
            if (client != null) {
                client.Init();
            }
        }

        public void GetLocation(string location) {
            client.GetLocation(location);
        }

        public void GetLocation(double latitude, double longitude) {
            client.GetLocation(latitude, longitude);
        }

        /// <summary>
        /// Implemented explicitly, so only code holding an IGeoListener reference, such as the
        /// platform client, can trigger the event.
        /// </summary>
        void IGeoListener.FireLocationComplete(int returnCode, string json) {
            var e = new MessageEventArgs();
            e.ReturnCode = returnCode;
            e.Json = json;
            LocationComplete.Invoke(this, e);
        }
    }
}
