// The start: `dotnet run --project host [-- --data DIR] [--web URL]`, then one command a line on standard input.
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Host
{
	static class Program
	{
		static int Main(string[] args)
		{
			string data = "save";
			// The bound i + 1 < args.Length guarantees every flag has a following value, so a
			// trailing "--data" or "--web" with nothing after it is ignored, unknown arguments are
			// skipped, and a repeated flag keeps its last value.
			for (int i = 0; i + 1 < args.Length; i++)
				if (args[i] == "--data") data = args[i + 1];
				else if (args[i] == "--web") UnityEngine.WWW.Web = args[i + 1];
			var game = new Game(System.IO.Path.GetFullPath(data));
			game.Start();
			string line;
			// The loop ends either when standard input closes (ReadLine returns null) or when a
			// command has set game.Quitted.
			while (!game.Quitted && (line = Console.ReadLine()) != null)
			{
				// Any exception from one command line is printed as "error: …" and the loop reads
				// the next line, so one bad line does not end the session.
				try { Run(game, line.Trim()); }
				catch (Exception e) { Console.WriteLine("error: " + e.Message); }
			}
			// This call runs whether the loop ended by a quit command or by the end of input.
			game.Quit();
			return 0;
		}

		static void Run(Game game, string line)
		{
			// Group 1 is the command, groups 2 and 3 are up to two arguments, each either a quoted
			// text without inner quotes or a run of non-spaces, and group 4 is the rest. Example:
			// tap "Play Button" 2 now here gives cmd tap, a "Play Button", b 2, rest "now here".
			var m = Regex.Match(line, "^(\\S+)\\s*(\"[^\"]*\"|\\S+)?\\s*(\"[^\"]*\"|\\S+)?\\s*(.*)$");
			// Groups that did not match give empty strings, and Trim('"') strips the quotes kept
			// by the quoted form.
			string cmd = m.Groups[1].Value, a = m.Groups[2].Value.Trim('"'), b = m.Groups[3].Value.Trim('"'), rest = m.Groups[4].Value;
			switch (cmd)
			{
				case "": break;
				// The invariant culture makes "0.5" parse the same on every system locale; a
				// missing argument makes Parse throw, and Main reports the error.
				case "wait": game.Wait(float.Parse(a, CultureInfo.InvariantCulture)); break;
				// The rest of the line is passed only when it is non-empty, otherwise null.
				case "tap": Console.Write(game.Tap(a, b, rest.Length > 0 ? rest : null)); break;
				// Substring(5) skips the word "click", so the whole remainder is the name, which
				// lets unquoted names contain spaces.
				case "click": game.Click(line.Substring(5).Trim().Trim('"')); break;
				case "key": game.Key(a); break;
				case "drag":
					// Four space-separated numbers are expected after "drag"; fewer throw
					// IndexOutOfRangeException, which Main prints.
					var n = line.Substring(4).Split(' ', StringSplitOptions.RemoveEmptyEntries);
					game.Drag(float.Parse(n[0]), float.Parse(n[1]), float.Parse(n[2]), float.Parse(n[3]));
					break;
				// An empty second argument is passed as null, as is an empty argument to show.
				case "shoot": game.Shoot(a, b.Length > 0 ? b : null); break;
				case "show": Console.Write(game.Show(a.Length > 0 ? a : null)); break;
				case "quit": game.Quit(); break;
				default: Console.WriteLine("unknown command " + cmd); break;
			}
		}
	}
}
