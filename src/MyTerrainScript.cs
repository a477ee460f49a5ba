/*
 * Sets the attached TerrainEditor2D to a 50 by 50 piece, positions it unless it is the finish
 * piece, rebuilds its collider and then enables the 2D collider.
 */
using UnityEngine;

public class MyTerrainScript : MonoBehaviour {

	public GameObject dicorate;
	int dicorateRange;
	public Sprite[] frames;
	public bool flagFinishTerrain;

	// Use this for initialization
	void Start () {
		TerrainEditor2D terrain = GetComponent<TerrainEditor2D>();
		terrain.Width = 50;
		terrain.Height = 50;
		terrain.RndHeight =25;

		
		if(!flagFinishTerrain){
			// Height 50 and RndHeight 25 put the piece at y = -25, with x at -40.
			gameObject.transform.position	= new Vector3(-40, -terrain.Height+terrain.RndHeight, 0);
		}
		dicorateRange = 20;

		terrain.UpdateCollider();



		

		collider2D.enabled = true;

	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnCollisionStay2D(Collision2D coll) {

	}
	void OnCollisionExit2D(Collision2D coll) {

	}
}
