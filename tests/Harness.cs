using System;
using System.IO;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// Runs host commands against the registered scenes, with a temporary PlayerPrefs file and the
	/// output captured. An exception that a script logs fails the test, unless it is of the type
	/// the test expects.
	/// </summary>
	public abstract class Harness : IDisposable
	{
		private readonly StringWriter output = new StringWriter();
		private readonly Host host = new Host();
		protected string expectedException;

		static Harness() { Scenes.Register(); }

		protected Harness()
		{
			PlayerPrefs.File = Path.GetTempFileName();
			PlayerPrefs.Reload();
			Engine.Out = output;
			Time.timeScale = 1f;
			AudioListener.pause = false;
		}

		protected string Run(params string[] lines)
		{
			int start = output.GetStringBuilder().Length;
			foreach (string line in lines) host.Execute(line);
			return output.ToString().Substring(start);
		}

		protected static T Get<T>(string name) { return Engine.FindAny(name).GetComponent<T>(); }

		protected static bool Active(string name) { return Engine.FindAny(name).activeInHierarchy; }

		public void Dispose()
		{
			File.Delete(PlayerPrefs.File);
			Engine.Out = Console.Out;
			foreach (string line in output.ToString().Split('\n'))
				if (line.Contains("Exception:") && (expectedException == null || !line.Contains(expectedException + ":"))) Assert.Fail(line);
		}
	}
}
