/*
 * Checks the Game scene from the outside: each test starts a level with Play.Start, drives it with
 * Scenes-style commands through Play.Do (wait, tap, down, exit, key), and then asserts on scene
 * objects, Time.timeScale and the profile in MApplication.instance. Calls such as Complete, dmg
 * and recountScore reach the scripts directly.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class GameTests
{
	[Fact]
	public void Countdown_ShowsTimeLeftAndRunningOutIsALoss ()
	{
		Play.Start ();
		Assert.Equal ("Last time:169:8", Play.Find ("labelTimer").GetComponent<tk2dTextMesh> ().text);
		Assert.False (Play.Game.pause.active);
		Assert.False (Play.Game.finish.active);
		// Runs 170 × 30 = 5100 frames of 1/30 s, past the countdown shown at start.
		Play.Do ("wait 170");
		Assert.Equal (Localization.getText ("lose"), Play.Finish.label.text);
	}

	[Fact]
	public void Rain_PlaysOnACoinFlip ()
	{
		var seen = new HashSet<bool> ();
		// With a fair flip, 20 starts give the same result every time with odds of 2 in 2^20,
		// about 1 in 524,000.
		for (int i = 0; i < 20; i++) {
			Play.Start ();
			seen.Add (Play.Game.rain.particleSystem.isPlaying);
		}
		Assert.Equal (2, seen.Count);
	}

	[Fact]
	public void Loss_ShowsOneAdFreezesTimeAndLaterCallsChangeNothing ()
	{
		Play.Start ();
		// The ad appears once, even though Complete is called again after the loss.
		string log = Play.Log (() => {
			Play.Player.dmg (2);
			Play.Do ("wait 0.1");
			Play.Game.Complete (true, 3);
		});
		Assert.Single (Regex.Matches (log, "ad shown"));
		Assert.Equal (0, Time.timeScale);
		Assert.Equal (Localization.getText ("lose"), Play.Finish.label.text);
		Assert.Equal (new Color (1, 0, 0), Play.Finish.label.color);
		Assert.All (Play.Finish.stars, star => Assert.False (star.active));
		Assert.Null (Play.Find ("Joystick"));
		Assert.Empty (MApplication.instance.profile.stars);
	}

	[Fact]
	public void Win_SavesStarsAndLightsOneASecondThenStopsTime ()
	{
		// Winning level 2 stores 3 stars under key 2 and unlocks up to level 3.
		Play.Start (level: 2);
		Play.Game.Complete (true, 0);
		Assert.Equal (Localization.getText ("win"), Play.Finish.label.text);
		Assert.Equal (new Color (0, 1, 0), Play.Finish.label.color);
		Assert.Equal (3, MApplication.instance.profile.stars[2]);
		Assert.Equal (3, MApplication.instance.profile.levels);
		// 1.1 s lights the first fill and plays its effect; at 3.1 s the third is lit while time
		// still runs, and one second later time stops.
		Play.Do ("wait 1.1");
		Assert.True (Play.Finish.starsFill[0].active);
		Assert.False (Play.Finish.starsFill[1].active);
		Assert.True (Play.Finish.stars[0].GetComponentInChildren<ParticleSystem> ().isPlaying);
		Play.Do ("wait 2");
		Assert.True (Play.Finish.starsFill[2].active);
		Assert.Equal (1, Time.timeScale);
		Play.Do ("wait 1");
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void Win_OnAnEarlierLevelKeepsLaterLevelsUnlocked ()
	{
		Play.Start ();
		// Levels stays at 4, higher than the 2 a level-1 win would give.
		MApplication.instance.profile.levels = 4;
		Play.Game.Complete (true, 0);
		Assert.Equal (4, MApplication.instance.profile.levels);
	}

	[Theory]
	[InlineData (84, 3)]
	[InlineData (86, 2)]
	[InlineData (128, 1)]
	[InlineData (150, 0)]
	public void Win_StarsFollowTheTimeLeft (int seconds, int stars)
	{
		Play.Start ();
		Play.Do ("wait " + seconds);
		Play.Game.Complete (true, 3);
		Assert.Equal (stars, MApplication.instance.profile.stars[1]);
	}

	[Theory]
	[InlineData ("menuBtn", "Menu")]
	[InlineData ("resumeBtn", "Levels")]
	[InlineData ("replayBtn", "Game")]
	public void FinishButtons_LoadTheirSceneUnpaused (string button, string scene)
	{
		Play.Start ();
		Play.Game.Complete (false, 0);
		Play.Do ("wait 0.1");
		Play.Do ("tap " + button);
		Assert.Equal (scene, Application.loadedLevelName);
		Assert.False (MApplication.instance.pause);
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void Pause_FreezesTimeUntilResumedAndBackTogglesIt ()
	{
		Play.Start ();
		Play.Do ("tap PauseBtn");
		var pause = Play.Game.pause;
		Assert.Equal (0, Time.timeScale);
		Assert.Equal (Localization.getText ("pause"), pause.GetComponent<MPause> ().label.text);
		Assert.Equal (new Vector3 (0, 0), pause.transform.position);
		// The collider is turned off by hand so that the check after resuming shows resume turning
		// PauseBtn back on.
		Play.Find ("PauseBtn").GetComponent<Collider2D> ().enabled = false;
		Play.Do ("tap resumeBtn");
		Assert.False (pause.active);
		Assert.True (Play.On ("PauseBtn"));
		Assert.Equal (1, Time.timeScale);
		// Each key command runs one frame with Escape down, so each press toggles the pause popup
		// once.
		Play.Do ("key Escape");
		Assert.True (pause.active);
		Play.Do ("key Escape");
		Assert.False (pause.active);
		Play.Do ("tap PauseBtn");
		Play.Do ("tap replayBtn");
		Assert.Equal (1, Time.timeScale);
		Play.Do ("wait 0.1");
		Play.Do ("tap PauseBtn");
		Play.Do ("tap menuBtn");
		Assert.Equal ("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void Back_AfterTheEndLoadsTheMenu ()
	{
		Play.Start ();
		Play.Game.Complete (false, 0);
		Play.Do ("key Escape");
		Assert.Equal ("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void Camera_StaysAheadOfTheCarAtItsHeight ()
	{
		Play.Start ();
		var car = Play.Find ("car").transform;
		// With the car at x 5 the camera goes to x 6 and stays there when the car moves back to x
		// 2, while y follows the car to -1, within three decimals.
		car.position = new Vector3 (5, 3);
		Play.Do ("wait 0.1");
		Assert.Equal (6, Camera.main.transform.position.x, 3);
		car.position = new Vector3 (2, -1);
		Play.Do ("wait 0.1");
		Assert.Equal (6, Camera.main.transform.position.x, 3);
		Assert.Equal (-1, Camera.main.transform.position.y, 3);
	}

	[Fact]
	public void RecountScore_AddsAndShowsTheScore ()
	{
		Play.Start ();
		MApplication.instance.profile.score = 4;
		Play.Game.recountScore (3);
		Assert.Equal ("x7", Play.Find ("TextMeshScore").GetComponent<tk2dTextMesh> ().text);
	}

	[Fact]
	public void Space_SavesAScreenshot ()
	{
		Play.Start ();
		// Screen.width is fixed at 800 by the stub, and the stub writes an empty file, so only the
		// file's presence is checked.
		string pattern = Screen.width + "screen*.png";
		foreach (var file in Directory.GetFiles (Application.persistentDataPath, pattern))
			File.Delete (file);
		Assert.Contains (Application.persistentDataPath, Play.Log (() => Play.Do ("key Space")));
		Assert.Single (Directory.GetFiles (Application.persistentDataPath, pattern));
	}

	[Fact]
	public void AutomaticFire_ShootsEveryTenthOfASecondWhileHeld ()
	{
		Play.Start ();
		// At 90 degrees the bullet flies straight up, so its velocity is (0, 14) and it starts at
		// z -1.
		Play.Player.GetComponent<MSprite> ().rotation = 90;
		Play.Do ("down avtomatBtn");
		Assert.Equal (1, Play.State);
		Play.Do ("wait 0.2");
		Assert.Equal (2, Play.Bullets.Length);
		var bullet = Play.Bullets[0];
		Vector3 start = Play.Player.createBulletPos.transform.position;
		Assert.Equal (new Vector3 (start.x, start.y, -1), bullet.transform.position);
		Assert.Equal (90, bullet.GetComponent<MSprite> ().rotation);
		Assert.Equal (0, bullet.rigidbody2D.velocity.x, 3);
		Assert.Equal (14, bullet.rigidbody2D.velocity.y, 3);
		Assert.Equal (0, bullet.index);
		Play.Do ("exit avtomatBtn");
		Assert.Equal (0, Play.State);
		// After 3 s the bullets fired earlier are gone.
		Play.Do ("wait 3");
		Assert.Empty (Play.Bullets);
	}

	[Fact]
	public void AutomaticFire_ReloadsForThreeSecondsOnTheThirtiethCount ()
	{
		Play.Start ();
		Play.Do ("down avtomatBtn");
		// Holding for 3 s (90 frames) fires 29 bullets, then the button is off for 3 s while it
		// reloads.
		Play.Do ("wait 3");
		Assert.Equal (29, Play.Bullets.Length);
		Assert.False (Play.On ("avtomatBtn"));
		Play.Do ("wait 3");
		Assert.True (Play.On ("avtomatBtn"));
	}

	[Fact]
	public void HeavyWeapons_FireTheirBulletASecondAfterATap ()
	{
		Play.Start (guns: 7);
		int index = 1;
		foreach (var button in new[] { "rpgBtn", "sniperBtn", "granedBtn" }) {
			Play.Do ("tap " + button);
			Assert.Equal (index + 1, Play.State);
			Assert.False (Play.On (button));
			// A shot is not out at 0.9 s and is out by 1.0 s, and the state goes back to 0 then.
			Play.Do ("wait 0.9");
			Assert.DoesNotContain (Play.Bullets, b => b.index == index);
			Play.Do ("wait 0.1");
			Assert.Equal (0, Play.State);
			Assert.Contains (Play.Bullets, b => b.index == index);
			index++;
		}
		Play.Do ("wait 7");
		Assert.True (Play.On ("granedBtn"));
	}

	[Fact]
	public void HeavyWeapons_RefusedWhileAnotherIsFiring ()
	{
		Play.Start (guns: 3);
		Play.Do ("tap rpgBtn");
		Play.Do ("tap sniperBtn");
		Assert.Equal (2, Play.State);
		Assert.True (Play.On ("sniperBtn"));
	}

	[Theory]
	[InlineData (5, true, false, true)]
	[InlineData (8, false, false, false)]
	public void HeavyWeapons_OnByHaveGunsFlags (int guns, bool rpg, bool sniper, bool grenade)
	{
		Play.Start (guns: guns);
		Assert.Equal (new[] { rpg, sniper, grenade }, new[] { Play.On ("rpgBtn"), Play.On ("sniperBtn"), Play.On ("granedBtn") });
	}

	[Fact]
	public void Vodka_HealsForAScorePointOnlyWhenHurtAndScored ()
	{
		Play.Start ();
		// At 0.5 health with score 0, vodka does nothing; with score 2 it heals 0.1 and costs a
		// point, and at full health it costs nothing.
		Play.Player.dmg (0.5f);
		Play.Do ("tap vodkaBtn");
		Assert.Equal (0.5f, Play.Player.hpbar.value, 4);
		MApplication.instance.profile.score = 2;
		Play.Do ("tap vodkaBtn");
		Assert.Equal (0.6f, Play.Player.hpbar.value, 4);
		Assert.Equal ("x1", Play.Find ("TextMeshScore").GetComponent<tk2dTextMesh> ().text);
		Play.Player.dmg (-1);
		Play.Do ("tap vodkaBtn");
		Assert.Equal (1, MApplication.instance.profile.score);
	}

	[Fact]
	public void Damage_MovesTheBarHealsUpToOneAndEndsAtZero ()
	{
		Play.Start ();
		Play.Player.dmg (0.25f);
		Assert.Equal (0.75f, Play.Player.hpbar.value);
		// Healing stops at 1, and damage down to 0 shows the finish popup.
		Play.Player.dmg (-1);
		Assert.Equal (1, Play.Player.hpbar.value);
		Play.Player.dmg (1);
		Assert.Equal (0, Play.Player.hpbar.value);
		Assert.True (Play.Game.finish.active);
	}

	[Fact]
	public void Flip_EndsTheLevelWhenNearlyStoppedAndTimeRuns ()
	{
		Play.Start ();
		// The back wheel is placed to the right of the car, so the car is flipped; it ends the
		// level only when it is nearly stopped and time runs.
		Play.Find ("backWheel").transform.position = new Vector3 (3, 0);
		Play.Player.rigidbody2D.velocity = new Vector2 (2, 0);
		Play.Do ("wait 0.1");
		Assert.False (Play.Game.finish.active);
		Play.Do ("tap PauseBtn");
		Play.Player.rigidbody2D.velocity = new Vector2 (0, 0);
		Play.Do ("wait 0.1");
		Assert.False (Play.Game.finish.active);
		Play.Do ("tap resumeBtn");
		Assert.True (Play.Game.finish.active);
	}

	[Fact]
	public void OffScreen_EndsTheLevel ()
	{
		Play.Start ();
		// With the stub's orthographicSize 5 and aspect 16/9, half the view is about 8.9 units
		// wide, so x -20 lies outside it.
		Play.Find ("car").transform.position = new Vector3 (-20, 1);
		Play.Do ("wait 0.1");
		Assert.True (Play.Game.finish.active);
	}
}
