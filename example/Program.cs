using System;
using UnityEngine;

/// <summary>
/// The start: the host's part that Unity would do. It builds the scenes, runs the frames and reads
/// the player's commands from standard input, one a line.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Scenes.Start();
		string line;
		while (!Host.quitRequested && (line = Console.ReadLine()) != null)
		{
			Host.Print("> " + line.Trim());
			Commands.Run(line);
		}
	}
}
