using System;
using System.IO;
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>Runs the game as the player does: a fresh start, a prefs file of the test's own, the printed lines kept.</summary>
	public abstract class GameTest : IDisposable
	{
		readonly StringWriter output = new StringWriter();
		/// <summary>
		/// A new file name per test, so no test reads another's prefs.
		/// </summary>
		readonly string prefsPath = Path.Combine(Path.GetTempPath(), "fc_test_" + Guid.NewGuid().ToString("N") + ".prefs");

		protected GameTest()
		{
			PlayerPrefs.FilePath = prefsPath;
			Engine.Output = output;
		}

		protected void Start(string level) => Host.Start(level);

		/// <summary>Player commands, one per line.</summary>
		protected void Run(params string[] commands)
		{
			foreach (string c in commands) Host.Command(c);
		}

		protected string Output => output.ToString();

		/// <summary>How many printed lines (from the given point of the output on) begin with the text.</summary>
		protected int Count(string line, int from = 0) => Output.Substring(from).Split('\n').Count(l => l.StartsWith(line));

		/// <summary>Plays on, a quarter second at a time, until the condition holds or the seconds are up; whether it holds.</summary>
		protected static bool WaitFor(Func<bool> done, float seconds)
		{
			// The condition is checked before each quarter-second wait. It is checked once more at
			// the end because the loop may stop on time.
			for (float t = 0; t < seconds && !done(); t += 0.25f) Host.Wait(0.25f);
			return done();
		}

		protected static T Find<T>(string name) where T : Component => (T)GameObject.Find(name)?.GetComponent(typeof(T));

		public void Dispose()
		{
			// Puts the console back so later output is not captured into a finished test.
			Engine.Output = Console.Out;
			if (File.Exists(prefsPath)) File.Delete(prefsPath);
		}
	}
}
