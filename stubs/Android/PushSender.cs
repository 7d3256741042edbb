// Stand-in for the Java push plug-in br.com.evvirel.unitypush.PushSender (no push service on this machine): prints each request and answers onComplete(0).
using UnityEngine;

namespace br.com.evvirel.unitypush
{
    public class PushSender
    {
        readonly AndroidJavaProxy listener;
        public PushSender(android.app.Activity activity, AndroidJavaProxy listener) { this.listener = listener; }

        static void Print(string request) => Engine.Out.WriteLine("push " + request);
        void Done() => listener?.Invoke("onComplete", new object[] { 0 });

        public void setLogEnabled(bool enabled) => Print("setLogEnabled " + enabled);
        public void setPushEnabled(bool enabled) => Print("setPushEnabled " + enabled);
        public void subscribe(string channel) { Print("subscribe " + channel); Done(); }
        public void initialize(string key, string value) { Print("initialize " + key + " " + value); Done(); }
        public void terminate(string key) => Print("terminate " + key);
        public void sendPushMessage(string message, string key, string userId, string action)
        { Print("sendPushMessage " + message + " " + key + " " + userId + " " + action); Done(); }
        public void sendPushMessage(string message, string key, string userId, string action, string data)
        { Print("sendPushMessage " + message + " " + key + " " + userId + " " + action + " " + data); Done(); }
    }
}
