/*
 * Runs one timed level. Each frame it keeps the camera on the first car, counts down the time
 * limit on the timer label, and ends the level as a loss when the time runs out. Complete shows
 * the finish panel once, pauses the game and, on a win, saves stars and unlocks the next level.
 * The pause panel and the back button switch MApplication's shared pause flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class Game : MScene
{
	public GameObject pause;
	public GameObject finish;
	public GameObject player;
	public float speedX;
	
	public tk2dTextMesh labelTimer;
	public MLabel labelLive;
	private float time;
	private float startTime;
	public int maxScore;
	public int score;
	private Dictionary<int,string > mapForTouch;
	private int fireFingerId;
	public GameObject [] cars;
	float lastTime;
	private Vector3 cameraVelocity;
	private bool flagComplete;
	/// <summary>
	/// Unity attaches the controls to the joystick.
	/// </summary>
	private int maxAlien;
	public float timeToFinish = 40;
	protected override void InitGui ()
	{
		base.InitGui ();
	
	}
	

	/// <summary>
	/// Adds count to the profile score and shows it on the TextMeshScore label, for example "x12".
	/// </summary>
	public void recountScore (int count)
	{
		MApplication.instance.profile.score += count;
		GameObject.Find ("TextMeshScore").GetComponent<tk2dTextMesh> ().text = "x" + MApplication.instance.profile.score.ToString ();
	}
	
	// Use this for initialization
	void Start ()
	{
		startTime = Time.time;
		mapForTouch = new Dictionary<int, string> ();
		HidePause ();
		getButton ("PauseBtn").onClick=delegate(MButton a) {
			ShowPause();
		};
		speedX = 0;
		// Replaces the inspector value: level 2 gets 100+70*2 = 240 seconds.
		timeToFinish = 100+70*MApplication.instance.currentLevel;
		pause.active = false;
		finish.active = false;


		Invoke ("kostyl", 0.1f);
		// The integer Range excludes its upper bound, so rain plays on about half of the loads.
		if(Random.Range(0,2)==1)
		{
			rain.play ();
		}
		

	
	}
	public CFX_MyScript rain;
	
	void kostyl ()
	{
		
	}
	
	public static void screenShoote ()
	{
		Debug.Log (Application.persistentDataPath + "/screen" + Random.Range (0,11111).ToString () + ".png");
		// Saves a screenshot to persistentDataPath, named with the screen width and a random
		// number; OnUpdate calls it when Space is pressed.
		Application.CaptureScreenshot (Application.persistentDataPath + "/" + Screen.width.ToString () + "screen" + Random.Range (0,11111).ToString () + ".png");
	}

	float redtmp = 1;
	float greentmp;
	
	public void ShowPause ()
	{
		MApplication.instance.pause=true;
		pause.active = true;
	}
	
	public void HidePause ()
	{
		MApplication.instance.pause=false;
		pause.active = false;
	}
	
	public void RetryClick ()
	{
		Application.LoadLevel ("Game");
	}
	
	public void MenuClick ()
	{
		Application.LoadLevel ("Menu");
	}
	
	public void NextClick ()
	{
		Application.LoadLevel ("Menu");
	}
	
	private void ShowFinish (string text)
	{
		finish.active = true;
		finish.GetComponentInChildren<MFinish> ().label.text = text;
	}
	
	public void Complete (bool complete,int stars)
	{
		// The flag makes later calls do nothing, so the ad, stars and unlock happen once.
		if (!flagComplete) {
			AdBuddizBinding.ShowAd();
			
			MApplication.instance.pause=true;
			
			flagComplete=true;
			// The stars argument is overwritten. lastTime holds tenths of a second, so with
			// timeToFinish 100 and 50 s left this gives 3-(50/50) = 2 stars. With 100 s left it
			// gives 3-0 = 3, and the result is clamped to 0..3.
			stars=3-(int)((timeToFinish/2)/(lastTime/10));
			if(stars<0)
				stars=0;
			if(stars>3)
				stars=3;
			
			
			ShowFinish (Localization.getText(complete?"win":"lose"));
			if (complete) {
				finish.GetComponentInChildren<MFinish> ().label.color=new Color(0,1,0);
				
				finish.GetComponentInChildren<MFinish> ().showStars (stars,complete);
				
			} else {
				finish.GetComponentInChildren<MFinish> ().label.color=new Color(1,0,0);
				finish.GetComponentInChildren<MFinish> ().showStars (stars,complete);
			}
			if(complete)
			{
				MApplication.instance.profile.setStars(MApplication.instance.currentLevel,stars);
				// Finishing a level unlocks the one after it; levels already unlocked stay so.
				MApplication.instance.profile.levels=Mathf.Max(MApplication.instance.profile.levels,MApplication.instance.currentLevel+1);
			}
		}
	}
	
	protected override void OnUpdate ()
	{
		base.OnUpdate ();



		if(flagComplete &&  GameObject.Find ("Joystick")!=null)
			GameObject.Find ("Joystick").active=false;

		if (Input.GetKeyDown (KeyCode.Space)) {
			screenShoote ();
			
		}
		
		
		Vector3 vec = transform.position;
		// The camera never falls behind the car's x plus 1 and matches its y.
		if (vec.x < cars [0].transform.position.x + 1) {
			vec.x=cars [0].transform.position.x + 1;
		}
		vec.y=cars [0].transform.position.y;
		transform.position=Vector3.SmoothDamp (transform.position, vec,  ref cameraVelocity, 0);

		if (!flagComplete) {
			lastTime=timeToFinish-(Time.time-startTime);
			if ((timeToFinish - (Time.time - startTime)) < 0) {
				Complete (false, 0);
			}

			lastTime*=10;
			// lastTime is now in tenths: 73.46 s becomes 734, shown as "73:4".
			labelTimer.text = "Last time:" + ((int)lastTime/10).ToString ()+":"+((int)lastTime%10).ToString();
		}
	}
	
	protected override void OnBackClick ()
	{
		
		// After the finish, back returns to the menu. Otherwise it switches the pause on or off.
		if (flagComplete) {
			Application.LoadLevel ("Menu");
		} else if (MApplication.instance.pause) {
			HidePause ();
		} else {
			ShowPause ();
		}
	}
}
