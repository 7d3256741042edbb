// Stand-in for the Java classes com.unity3d.player.UnityPlayer and android.app.Activity (no Android on this machine): startActivity prints the intent.
using UnityEngine;

namespace com.unity3d.player
{
    public class UnityPlayer
    {
        public static android.app.Activity currentActivity = new android.app.Activity();
    }
}

namespace android.app
{
    public class Activity
    {
        public void startActivity(android.content.Intent intent) =>
            Engine.Out.WriteLine("startActivity action=" + intent.action + " type=" + intent.type + " stream=" + intent.Extra(android.content.Intent.EXTRA_STREAM));
    }
}
