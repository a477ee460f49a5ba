using UnityEngine;

public class MApplication {

	public static MApplication instance = new MApplication ();
	public Profile profile = new Profile ();
	// Stays 1 until a levels screen sets it.
	public int currentLevel = 1;
	bool paused;

	/// <summary>
	/// Pausing freezes time; clearing it lets time run again.
	/// </summary>
	public bool pause {
		get { return paused; }
		set {
			paused = value;
			Time.timeScale = value ? 0 : 1;
		}
	}

	/// <summary>
	/// The main camera's visible world rectangle, centred on the camera.
	/// </summary>
	public Rect worldViewArea {
		get {
			Camera cam = Camera.main;
			float height = 2 * cam.orthographicSize;
			float width = height * cam.aspect;
			return new Rect (cam.transform.position.x - width / 2, cam.transform.position.y - height / 2, width, height);
		}
	}
}
