// The start: loads a scene, then runs the commands read from standard input, one a line.
using System;
using UnityEngine;

public static class Program
{
	public static void Main (string[] args)
	{
		Scenes.Register ();
		MApplication.instance.currentLevel = args.Length > 0 ? int.Parse (args[0]) : 1;
		Engine.Load (args.Length > 1 ? args[1] : "Game");
		string line;
		while ((line = Console.ReadLine ()) != null)
			Console.WriteLine (Scenes.Command (line));
	}
}
