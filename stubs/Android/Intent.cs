// Stand-in for the Java classes android.content.Intent and android.net.Uri (no Android on this machine).
using System.Collections.Generic;

namespace android.content
{
    public class Intent
    {
        public const string ACTION_SEND = "android.intent.action.SEND";
        public const string EXTRA_STREAM = "android.intent.extra.STREAM";
        internal string action, type;
        readonly Dictionary<string, object> extras = new Dictionary<string, object>();
        public Intent setAction(string action) { this.action = action; return this; }
        public Intent setType(string type) { this.type = type; return this; }
        /// <summary>
        /// Any object is accepted and stored as it is, while Android's Intent has only typed
        /// putExtra overloads.
        /// </summary>
        public Intent putExtra(string name, object value) { extras[name] = value; return this; }
        internal object Extra(string name) => extras.TryGetValue(name, out var v) ? v : null;
    }
}

namespace android.net
{
    public class Uri
    {
        readonly string text;
        Uri(string text) { this.text = text; }
        public static Uri parse(string uriString) => new Uri(uriString);
        public override string ToString() => text;
    }
}
