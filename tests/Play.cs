/*
 * Builds a fresh MApplication for each test, loads a scene and runs it briefly, then offers
 * lookups into the running scene and a console capture. Tests share this static state and
 * Console.Out, which is why parallel test runs are turned off.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Starts a scene with a fresh profile and drives it as the example does.
static class Play
{
	public static void Start (string scene = "Game", int level = 1, int guns = 0)
	{
		Scenes.Register ();
		MApplication.instance = new MApplication { currentLevel = level };
		MApplication.instance.profile.haveGuns = guns;
		Engine.Load (scene);
		// Runs the scene for 0.2 before any assertion reads it.
		Do ("wait 0.2");
	}

	public static string Do (string command) => Scenes.Command (command);
	public static GameObject Find (string name) => GameObject.Find (name);
	public static Game Game => Camera.main.GetComponent<Game> ();
	public static PlayerScript Player => Find ("car").GetComponent<PlayerScript> ();
	public static MFinish Finish => Game.finish.GetComponent<MFinish> ();
	public static bool On (string name) => Find (name).GetComponent<Collider2D> ().enabled;
	public static int State => Player.rpg.GetComponent<Animator> ().GetInteger ("state");
	public static BulletScript[] Bullets => Engine.objects.Select (o => o.GetComponent<BulletScript> ()).Where (b => b != null).ToArray ();

	public static string Log (Action action)
	{
		var log = new StringWriter ();
		var console = Console.Out;
		Console.SetOut (log);
		try {
			action ();
		} finally {
			// This is restored in finally, so a throwing action still gives the console back its
			// original writer.
			Console.SetOut (console);
		}
		return log.ToString ();
	}
}
