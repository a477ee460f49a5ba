/*
 * Runs the pause panel. Start raises the static shown flag, wires the buttons, localizes the
 * title, moves the renderers to the popup sorting layer and centres the panel on the origin.
 * OnDestroy clears shown and the pause flag.
 */
using UnityEngine;

public class MPause : MonoBehaviour {

	public tk2dTextMesh label;
	public GameObject back;
	public MButton menuBtn;
	public MButton resumeBtn;
	public MButton replayBtn;
	public static bool shown = false;
	// Use this for initialization
	void Start () {

		shown = true;

		menuBtn.onDown = (MButton a)=>{

		};
		menuBtn.onClick = (MButton a)=>{
			Application.LoadLevel("Menu");
		};
		
		resumeBtn.onDown = (MButton a)=>{

		};
		resumeBtn.onClick = (MButton a)=>{
			// Resume sets active to false instead of destroying the panel, so it clears pause here
			// and re-enables the collider on PauseBtn.
			active=false;
			GameObject.Find("PauseBtn").GetComponent<MButton>().collider2D.enabled=true;
			MApplication.instance.pause = false;
		};
		
		replayBtn.onDown = (MButton a)=>{

		};
		replayBtn.onClick = (MButton a)=>{
			Application.LoadLevel("Game");
		};
		
		label.text = Localization.getText("pause");

		back.renderer.sortingLayerName = "popup";
		menuBtn.renderer.sortingLayerName = "popup";
		resumeBtn.renderer.sortingLayerName = "popup";
		replayBtn.renderer.sortingLayerName = "popup";

		MSprite sprite = back.GetComponent(typeof(MSprite)) as MSprite;
		
		sprite.scaleX = sprite.scaleY = 1;
		Vector3 newPos = transform.position;
		newPos.x = 0;
		newPos.y = 0;

		transform.position = newPos;

		sprite.alpha = 0.5f;


	}

	void OnDestroy(){

		shown = false;
		MApplication.instance.pause = false;
	}
}
