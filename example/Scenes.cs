// The engine's part: the scenes built in code as the editor had saved them, and the typed commands
// handed to the scripts as touches, keys and frames.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each touch command word maps to the mouse messages sent in order: a tap is a press and then a
/// release over the button, so MButton runs onDown and then onClick.
/// </summary>
public static class Scenes
{
	static Dictionary<string, string[]> touches = new Dictionary<string, string[]> {
		["tap"] = new[] { "OnMouseDown", "OnMouseUpAsButton" },
		["down"] = new[] { "OnMouseDown" },
		["up"] = new[] { "OnMouseUpAsButton" },
		["exit"] = new[] { "OnMouseExit" },
	};

	/// <summary>
	/// Must run before Engine.Load, which looks the builder up by name; a name not registered here
	/// clears the scene and builds nothing.
	/// </summary>
	public static void Register ()
	{
		Engine.scenes["Game"] = BuildGame;
		Engine.scenes["Menu"] = BuildMenu;
	}

	// Runs one command and at least one frame of 1/30 s, then tells what the scene shows.
	public static string Command (string line)
	{
		// Only the first two words are used, so extra words are ignored, and an empty line matches
		// no command.
		string[] words = line.Split (' ');
		string arg = words.Length > 1 ? words[1] : "";
		int frames = 1;
		if (touches.TryGetValue (words[0], out var messages)) {
			// GameObject.Find returns only active objects, so a button that is missing, sits under
			// an inactive parent or has its collider off is refused, and no frame runs.
			var target = GameObject.Find (arg);
			var collider = target?.GetComponent<Collider2D> ();
			if (collider == null || !collider.enabled)
				return "no active button " + arg;
			foreach (var message in messages)
				target.SendMessage (message);
		} else if (words[0] == "key" && Enum.TryParse (arg, out KeyCode key))
			Engine.Press (key);
		else if (words[0] == "wait" && float.TryParse (arg, out float seconds))
			frames = Math.Max (1, (int)Math.Round (seconds * 30));
		else
			return "unknown command: " + line;
		// For example, wait 0.1 gives Round(3) = 3 frames, and wait 0.01 rounds to 0 and is raised
		// to 1. A key goes into the next frame's set, so it is down in the first frame run here.
		for (int i = 0; i < frames; i++)
			Engine.Frame (1 / 30f);
		// Time.time grows only by scaled time, so while time scale is 0 it stays put.
		string shown = Application.loadedLevelName + " time " + Time.time.ToString ("0.00") + " scale " + Time.timeScale;
		foreach (var o in Engine.objects) {
			if (!o.activeInHierarchy)
				continue;
			// When an object has both, the tk2dTextMesh text is shown and the MLabel text is not.
			string text = o.GetComponent<tk2dTextMesh> ()?.text ?? o.GetComponent<MLabel> ()?.text;
			if (text != null)
				shown += " | " + o.name + ": " + text;
			var slider = o.GetComponent<MSlider> ();
			if (slider != null)
				shown += " | " + o.name + ": " + slider.value;
		}
		return shown;
	}

	static GameObject Obj (string name, GameObject parent = null, float x = 0, float y = 0)
	{
		var o = new GameObject (name);
		o.transform.position = new Vector3 (x, y);
		if (parent != null)
			o.transform.parent = parent.transform;
		return o;
	}

	/// <summary>
	/// The collider lets Command's touch check pass and gives MButton.enable something to switch;
	/// the SpriteRenderer is what MSprite.alpha changes.
	/// </summary>
	static MButton Button (string name, GameObject parent = null)
	{
		var o = Obj (name, parent);
		o.AddComponent<BoxCollider2D> ();
		o.AddComponent<SpriteRenderer> ();
		return o.AddComponent<MButton> ();
	}

	/// <summary>
	/// CFX_MyScript.play needs a ParticleSystem on the same object.
	/// </summary>
	static CFX_MyScript Effect (string name, GameObject parent = null)
	{
		var o = Obj (name, parent);
		o.AddComponent<ParticleSystem> ();
		return o.AddComponent<CFX_MyScript> ();
	}

	// Out of the scene, for Instantiate to copy.
	static GameObject Prefab (string name)
	{
		var o = Obj (name);
		o.AddComponent<SpriteRenderer> ();
		// Engine.Frame, GameObject.Find and Command only walk Engine.objects, so the prefab gets
		// no Start or Update and is never shown or found.
		Engine.objects.Remove (o);
		return o;
	}

	/// <summary>
	/// Through dynamic, one builder fills any T that has members named label, back, menuBtn,
	/// resumeBtn and replayBtn, and a missing one throws at run time. Both popups hold buttons with
	/// the same names, and Find gives the first active one.
	/// </summary>
	static GameObject Popup<T> (string name) where T : Component, new()
	{
		var o = Obj (name, null, 3, 2);
		dynamic popup = o.AddComponent<T> ();
		popup.label = Obj (name + "Label", o).AddComponent<tk2dTextMesh> ();
		GameObject back = Obj (name + "Back", o);
		back.AddComponent<SpriteRenderer> ();
		back.AddComponent<MSprite> ();
		popup.back = back;
		popup.menuBtn = Button ("menuBtn", o);
		popup.resumeBtn = Button ("resumeBtn", o);
		popup.replayBtn = Button ("replayBtn", o);
		return o;
	}

	/// <summary>
	/// Width 50 gives 51 vertex pairs (102 vertices) with the surface at height 25; the edge
	/// collider starts disabled.
	/// </summary>
	static GameObject Terrain (string name, float x)
	{
		var o = Obj (name, null, x);
		o.AddComponent<EdgeCollider2D> ().enabled = false;
		var terrain = o.AddComponent<TerrainEditor2D> ();
		terrain.Width = terrain.Height = 50;
		terrain.RndHeight = 25;
		terrain.CreateTerrain ();
		return o;
	}

	/// <summary>
	/// AddComponent sends Awake at once, before fields such as player.gun or game.finish are set
	/// below; all of them are set before the first Frame sends Start.
	/// </summary>
	static void BuildGame ()
	{
		var cam = Obj ("Main Camera");
		cam.AddComponent<Camera> ();
		var game = cam.AddComponent<Game> ();
		var car = Obj ("car");
		car.AddComponent<Rigidbody2D> ();
		car.AddComponent<SpriteRenderer> ();
		car.AddComponent<MSprite> ();
		var player = car.AddComponent<PlayerScript> ();
		Obj ("backWheel", car, -1);
		Obj ("frontWheel", car, 1);
		player.createBulletPos = Obj ("createBulletPos", car, 1, 1.5f);
		player.gun = Obj ("gun", car);
		player.rpg = Obj ("rpg", car);
		player.rpg.AddComponent<Animator> ();
		foreach (var name in new[] { "avtomatBtn", "vodkaBtn", "rpgBtn", "sniperBtn", "granedBtn" })
			typeof (PlayerScript).GetField (name).SetValue (player, Button (name));
		player.hpbar = Obj ("hpbar").AddComponent<MSlider> ();
		player.avtomatBullet = Prefab ("bullet");
		player.avtomatBullet.AddComponent<Rigidbody2D> ();
		player.avtomatBullet.AddComponent<MSprite> ();
		player.avtomatBullet.AddComponent<BulletScript> ();
		Button ("PauseBtn");
		game.player = car;
		game.cars = new[] { car };
		game.labelTimer = Obj ("labelTimer").AddComponent<tk2dTextMesh> ();
		Obj ("TextMeshScore").AddComponent<tk2dTextMesh> ();
		Obj ("Joystick");
		game.rain = Effect ("rain");
		game.pause = Popup<MPause> ("pause");
		game.finish = Popup<MFinish> ("finish");
		var finish = game.finish.GetComponent<MFinish> ();
		finish.stars = new GameObject[3];
		finish.starsFill = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			finish.stars[i] = Obj ("star" + (i + 1), game.finish);
			Effect ("starEffect" + (i + 1), finish.stars[i]);
			finish.starsFill[i] = Obj ("starFill" + (i + 1), game.finish);
			finish.starsFill[i].active = false;
		}
		Terrain ("startTerrain", 0).AddComponent<MyTerrainScript> ();
		var level = Terrain ("terrain", 10);
		level.AddComponent<MyTestScrip> ();
		var hills = level.AddComponent<TerrainRandomScript> ();
		hills.enemy = Prefab ("enemy");
		hills.bonus = Prefab ("bonus");
		hills.finishTerrain = Terrain ("finishTerrain", 500);
		hills.finishTerrain.AddComponent<MyTerrainScript> ().flagFinishTerrain = true;
	}

	static void BuildMenu ()
	{
		Obj ("Main Camera").AddComponent<Camera> ();
		var widget = Obj ("rate", null, -2);
		var rate = widget.AddComponent<RateScript> ();
		rate.width = 20;
		rate.stars = new GameObject[5];
		// Five menu stars, each a button with a hidden light sprite as its child.
		for (int i = 0; i < 5; i++) {
			rate.stars[i] = Button ("star" + (i + 1), widget).gameObject;
			Obj ("light", rate.stars[i]).AddComponent<SpriteRenderer> ().enabled = false;
		}
		var label = Obj ("rateLabel", widget, 2, 3);
		label.AddComponent<MeshRenderer> ();
		label.AddComponent<LabelResize> ();
		var upUi = label.AddComponent<LabelUpUi> ();
		upUi.text = "Rate us:";
		upUi.sortingLayerName = "ui";
		rate.rateLabel = upUi;
	}
}
