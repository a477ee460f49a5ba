/*
 * Runs the level-end panel. Start wires the menu, resume and replay buttons to scene loads, moves
 * the renderers to the popup sorting layer and dims the backdrop. showStars stores a star count
 * and restarts time, and Update then spends that count at one star per second before freezing
 * time. OnDestroy clears the shared pause flag.
 */
using UnityEngine;

public class MFinish : MonoBehaviour {

	public tk2dTextMesh label;
	public GameObject back;
	public MButton menuBtn;
	public MButton resumeBtn;
	public MButton replayBtn;
	public GameObject[] stars;
	public GameObject[] starsFill;
	int countStar;
	int setStarNumber;
	// Use this for initialization
	void Start () {
		menuBtn.onClick = (MButton a)=>{

		};
		menuBtn.onClick = (MButton a)=>{
			Application.LoadLevel("Menu");
		};
		
		resumeBtn.onDown = (MButton a)=>{

		};
		resumeBtn.onClick = (MButton a)=>{
			MApplication.instance.pause = false;
			Application.LoadLevel("Levels");
		};
		
		replayBtn.onDown = (MButton a)=>{

		};
		replayBtn.onClick = (MButton a)=>{
			Application.LoadLevel("Game");
		};
		
		back.renderer.sortingLayerName = "popup";
		menuBtn.renderer.sortingLayerName = "popup";
		resumeBtn.renderer.sortingLayerName = "popup";
		replayBtn.renderer.sortingLayerName = "popup";
		
		MSprite sprite = back.GetComponent(typeof(MSprite)) as MSprite;
		
		sprite.scaleX = sprite.scaleY = 1;
		sprite.alpha = 0.5f;


	}

	/// <summary>
	/// The count is clamped to 0..3, so showStars(5, true) reveals stars 0, 1 and 2; an incomplete
	/// level hides every star instead.
	/// </summary>
	public void showStars(int count, bool complete){
		if(complete){

			Time.timeScale = 1;
			Debug.Log("aa");
			countStar = count;
			if(countStar>3){
				countStar = 3;
			}
			if(countStar<0){
				countStar=0;
			}

		}
		else{
			foreach(GameObject gObj in stars){
				gObj.SetActive(false);
			}
		}
	}

	float timer=0;
	void Update () {
		if(countStar>0){
			timer+=Time.deltaTime;
			// With three stars, fills appear near 1, 2 and 3 seconds, and time freezes about a
			// second after the last one.
			if(timer>=1){
				timer = 0;
				countStar--;
				if (starsFill[setStarNumber] != null){
					starsFill[setStarNumber].SetActive(true);
				}
				stars[setStarNumber].transform.GetChild(0).GetComponent<CFX_MyScript>().play();
				setStarNumber++;
			}
		}
		else{
			timer+=Time.deltaTime;
			if(timer>=1){
				Time.timeScale=0;
			}
		}

	}

	void OnDestroy(){
		MApplication.instance.pause = false;
	}
}
