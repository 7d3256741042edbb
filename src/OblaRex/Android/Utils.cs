/*
 * Names of the Java classes that the Android push bridge builds, implements or reads from.
 */
using System;

namespace OblaRex.Android
{
	class Utils
	{
		public const String UnityActivityClassName = "com.unity3d.player.UnityPlayer";
		public const String AndroidClassName = "br.com.evvirel.unitypush.PushSender";
		public const String UnityListenerClassName = "br.com.evvirel.unitypush.IPushSenderListener";
	}
}
