using System;
using UnityEngine;

namespace Example
{
	/// <summary>The program's start: registers the scenes, loads the one named on the command line, then reads commands.</summary>
	public static class Program
	{
		public static void Main(string[] args)
		{
			Scenes.Register();
			Host host = new Host();
			if (args.Length > 0) host.Execute("load " + args[0]);
			string line;
			while ((line = Console.ReadLine()) != null && host.Execute(line)) { }
			PlayerPrefs.Save();
		}
	}
}
