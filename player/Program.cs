// The Unity player's part, played by a console program: starts the game at its first level (or the one named on
// the command line) and turns lines on standard input into frames, touches and button presses.
using System;

namespace Player
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			// The first argument names the starting level. Without one, the game starts at
			// ui_mainMenu.
			Host.Start(args.Length > 0 ? args[0] : "ui_mainMenu");
			string line;
			// Runs until standard input ends or Command returns false.
			while ((line = Console.ReadLine()) != null)
				if (!Host.Command(line)) break;
			return 0;
		}
	}
}
