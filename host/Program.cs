// The example player: starts the game at Intro (or the scene named) and turns typed commands into input.
using System;

public static class Program
{
	public static int Main(string[] args)
	{
		var player = new Player();
		player.Start(args.Length > 0 ? args[0] : "Intro");
		bool interactive = !Console.IsInputRedirected;
		while (!player.Quit)
		{
			if (interactive) Console.Write("> ");
			string line = Console.ReadLine();
			if (line == null) break;
			string answer = player.Run(line);
			if (answer.Length > 0) Console.WriteLine(answer);
		}
		return 0;
	}
}
