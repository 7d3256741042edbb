/*
 * Picks the push sender for the platform; the shown code always returns the Android one.
 */
using UnityEngine;

namespace OblaRex
{
	class PushFactory
	{
		public PushFactory ()
		{
		}

                internal static Interface.IPushSender GetPlatform(Interface.IPushListener listener)
		{
                            Debug.Log("Android");
			return new Android.AndroidPushSender(listener);
		}
	}
}
