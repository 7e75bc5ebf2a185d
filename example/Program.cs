// The start: does the Unity player's part. It builds the two scenes in code (Scene0.cs, Scene1.cs), loads
// scene 0 on the engine stand-in and runs the user's typed commands, one a line (see the README).
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
	/// <summary>Base of ping.php and Query.php.</summary>
	public static string Server = "http://127.0.0.1:8085/db/";

	public static int Main(string[] args)
	{
		string data = Path.Combine(Directory.GetCurrentDirectory(), "data"), screen = "2048x1536@264";
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--data") data = args[i + 1];
			else if (args[i] == "--server") Server = args[i + 1].EndsWith("/") ? args[i + 1] : args[i + 1] + "/";
			else if (args[i] == "--screen") screen = args[i + 1];
			else { Console.Error.WriteLine("usage: example [--data DIR] [--server URL] [--screen WxH@DPI]"); return 2; }
		}
		var size = screen.Split('x', '@');
		Engine.RegisterScene(0, Scene0.Build);
		Engine.RegisterScene(1, Scene1.Build);
		Engine.Boot(Path.GetFullPath(data), int.Parse(size[0]), int.Parse(size[1]), float.Parse(size[2], CultureInfo.InvariantCulture));
		Engine.Run(0); // the first frame shows before the user can act

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string typed = line.TrimEnd('\r');
			line = line.Trim();
			if (line == "" || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			var words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
			string answer = null;
			switch (words[0])
			{
				case "click" when words.Length > 1: answer = Engine.Click(line.Substring(6).Trim()); break;
				case "type" when words.Length > 1: answer = Engine.Type(words[1], TypedText(typed, words[1])); break;
				case "choose" when words.Length > 2: answer = Engine.Choose(words[1], int.Parse(words[2])); break;
				case "key" when words.Length > 1: Engine.PressKey(words[1]); Engine.Run(2 / 60.0); break;
				case "wait" when words.Length > 1: Engine.Run(double.Parse(words[1], CultureInfo.InvariantCulture)); break;
				case "show" when words.Length > 1: answer = Engine.Describe(line.Substring(5).Trim()); break;
				case "quit": return 0;
				default: answer = "unknown command: " + line; break;
			}
			if (answer != null) Console.WriteLine(answer);
			// A user's input is at least a frame apart from the next one.
			if (words[0] == "click" || words[0] == "type" || words[0] == "choose") Engine.Run(0);
		}
		return 0;
	}

	/// <summary>What follows "type NAME " is typed as it is, spaces included.</summary>
	static string TypedText(string line, string name)
	{
		int end = line.IndexOf(name, line.IndexOf("type") + 4) + name.Length;
		return end < line.Length ? line.Substring(end + 1) : "";
	}
}
