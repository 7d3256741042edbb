using System;
using UnityEngine;

namespace ClubPlayer
{
	/// <summary>
	/// The start: builds Scene_Main (or the scene named by the first argument), runs the first frame
	/// and then the frame loop on the console commands of standard input.
	/// </summary>
	public static class Program
	{
		public static void Main(string[] args)
		{
			Scenes.Load(args.Length > 0 ? args[0] : "Scene_Main");
			Engine.Frame();
			Engine.RunConsole(Console.In);
		}
	}
}
