// The console program: `dotnet run --project host [-- options]`, commands one a line from standard input
// or --script FILE. See GameHost for the commands.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
	const string Usage = "options: --width N --height N --save DIR --seed N --data-url URL --image-url URL --script FILE --scene NAME --offer-wall-coins N --decline-sign-in";

	public static int Main(string[] args)
	{
		var o = new HostOptions { echo = true };
		string script = null;
		for (int i = 0; i < args.Length; i++)
		{
			string a = args[i];
			// v is null when the option is the last argument. Every option except
			// --decline-sign-in consumes the next argument as its value, so it must be followed by
			// one.
			string v = i + 1 < args.Length ? args[i + 1] : null;
			switch (a)
			{
				// Each value option advances i past its value, so the loop resumes at the next
				// option name.
				case "--width": o.width = int.Parse(v, CultureInfo.InvariantCulture); i++; break;
				case "--height": o.height = int.Parse(v, CultureInfo.InvariantCulture); i++; break;
				case "--save": o.save = v; i++; break;
				case "--seed": o.seed = int.Parse(v, CultureInfo.InvariantCulture); i++; break;
				case "--data-url": o.dataUrl = v; i++; break;
				case "--image-url": o.imageUrl = v; i++; break;
				case "--script": script = v; i++; break;
				case "--scene": o.scene = v; i++; break;
				case "--offer-wall-coins": o.offerWallCoins = int.Parse(v, CultureInfo.InvariantCulture); i++; break;
				case "--decline-sign-in": o.declineSignIn = true; break;
				default:
					Console.Error.WriteLine("unknown option " + a + "\n" + Usage);
					// An unknown option exits with code 2 before the game starts, so there is
					// nothing to shut down.
					return 2;
			}
		}

		TextReader input = script != null ? new StreamReader(script) : Console.In;
		GameHost.Start(o);
		string line;
		while (!Engine.quitRequested && (line = input.ReadLine()) != null)
		{
			// Matching ignores case and surrounding spaces, so " QUIT " also stops the loop. It
			// stops before the line reaches GameHost.
			if (line.Trim().ToLowerInvariant() == "quit") break;
			GameHost.Run(line);
		}
		// Reached on all three exits: quit requested, end of input, or a quit line.
		GameHost.Shutdown();
		return 0;
	}
}
