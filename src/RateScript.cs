/*
 * Shows a five-star rating row. Start shrinks it to at most 70% of the world view width, and init
 * runs 0.1 s later to light the stored stars and bind each star to set its rating and rerun init.
 */
using UnityEngine;

public class RateScript : MUIComponent {

	public GameObject[]	stars;
	public MLabel rateLabel;
	// Use this for initialization
	void Start () {
		
		if(width > MApplication.instance.worldViewArea.width*0.7f){
			// With a view width of 10 and a width of 14, the limit of 7 gives a scale of 0.5.
			scaleX = scaleY = MApplication.instance.worldViewArea.width*0.7f / width;
		}

		Invoke("init",0.1f);
	}

	void init(){
		if(MApplication.instance.profile.rating > 0){
			// Each lit star also loses its collider, so the stars already given cannot be tapped
			// again.
			for (int i=0; i<MApplication.instance.profile.rating; i++) {
				stars[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled	= true;
				stars[i].GetComponent<MButton>().collider2D.enabled = false;
			}
		}
		if(MApplication.instance.profile.rating == 5){
			rateLabel.GetComponent<MLabel>().text = "Your Rating:";

		}
		stars[0].GetComponent<MButton>().onClick = (MButton b)=>{
			MApplication.instance.profile.rating = 1;
			init();
		};
		stars[1].GetComponent<MButton>().onClick = (MButton b)=>{
			MApplication.instance.profile.rating = 2;
			init();
		};
		stars[2].GetComponent<MButton>().onClick = (MButton b)=>{
			MApplication.instance.profile.rating = 3;
			init();
		};
		stars[3].GetComponent<MButton>().onClick = (MButton b)=>{
			MApplication.instance.profile.rating = 4;
			init();
		};
		// The fifth star also opens the URL read from the AppURL text resource.
		stars[4].GetComponent<MButton>().onClick = (MButton b)=>{
			MApplication.instance.profile.rating = 5;
			init();
			TextAsset _textAsset = Resources.Load ("AppURL") as TextAsset;  
			Application.OpenURL(_textAsset.text);
		};
	}
	
	// Update is called once per frame
	void Update () {
	}
}
