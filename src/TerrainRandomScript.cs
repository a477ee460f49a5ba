/*
 * Builds the random main terrain for the current level. Start sizes and randomizes a
 * TerrainEditor2D and places it at (10, -25) at startTerrain's depth. It then moves finishTerrain
 * to the terrain's right end and walks the edge collider points, spawning enemies and bonuses at
 * regular spacing before refreshing the score.
 */
using UnityEngine;

public class TerrainRandomScript : MonoBehaviour {

	public GameObject dicorate;
	int dicorateRange;
	public Sprite[] frames;

	public GameObject finish;
	public GameObject enemy;
	public GameObject bonus;
	public GameObject house;
	public GameObject trap;
	public GameObject finishTerrain;

	// Use this for initialization
	void Start () {
		TerrainEditor2D terrain = GetComponent<TerrainEditor2D>();
		// Length and hill count grow with the level: level 2 gives width 200, 20 hills and texture
		// size 100.
		terrain.Width = 100+MApplication.instance.currentLevel*50;
		terrain.Height = 50;
		terrain.RndAmplitude = 3.5f;
		terrain.RndHeight =25;
		terrain.RndHillsCount = 10+MApplication.instance.currentLevel*5;
		terrain.TextureSize = terrain.Width/2	;
		terrain.MainMaterial = Resources.Load ("MyMaterial/Terrain", typeof(Material)) as Material;
		terrain.FixSides = true; 
		terrain.LeftFixedPoint = 25;
		terrain.RightFixedPoint = 25;
		terrain.CapTextureTiling = terrain.Width;
		terrain.CreateTerrain(); 
		terrain.RandomizeTerrain();



		Vector3 preTerrainPos = GameObject.Find("startTerrain").transform.position;
		gameObject.transform.position	= new Vector3(10, -25, preTerrainPos.z);
		// Spawn spacing in collider points shrinks with the level: level 3 gives one spawn every
		// 35 points.
		dicorateRange = 41 - MApplication.instance.currentLevel*2;

		terrain.UpdateCollider();

		// finishTerrain starts where this piece ends, at x + Width, at height RightFixedPoint -
		// Height = -25.
		finishTerrain.transform.position = new Vector3(transform.position.x+terrain.Width, terrain.RightFixedPoint-terrain.Height, transform.position.z);


		
		Vector2[] pointsLocal = GetComponent<EdgeCollider2D>().points;
		for (int i=1; i<pointsLocal.Length; i++) {
			if(i%dicorateRange==0){
				int nextNum = Random.Range(i-dicorateRange,i+1);
				Vector2 pos = pointsLocal[nextNum];
				Vector3 posObj = new Vector3(pos.x+transform.position.x,pos.y+transform.position.y,Random.Range(0,2));
				if(posObj.z == 0){
					posObj.z = -1;
				}
				
				// Integer Random.Range excludes its maximum, so this always picks point i; the
				// enemy and the bonus both appear 5 units above it.
				nextNum = Random.Range(i,i+1);
				pos = pointsLocal[nextNum];
				Vector3 enemyPos = new Vector3(pos.x+transform.position.x,pos.y+transform.position.y + 5,-1);

				Instantiate(enemy,enemyPos,Quaternion.identity);
				
				
				nextNum = Random.Range(i,i+1);
				pos = pointsLocal[nextNum];
				Vector3 bonusPos = new Vector3(pos.x+transform.position.x,pos.y+transform.position.y + 5,-1);

				Instantiate(bonus,bonusPos,Quaternion.identity);
				
			}
		}
		Camera.main.GetComponent<Game>().recountScore(0);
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
