/*
 * Lowers the terrain under a circular brush at pos, in 20 passes. Each pass pushes every other
 * vertex inside brushSize down by (brushSize minus its distance) times BrushHardness. For example,
 * 1.5 times 2 gives 3. The y is clamped to 0.1..Height, then the mesh and collider are rebuilt.
 */
using UnityEngine;

public class MyTestScrip : MonoBehaviour
{	
	
	
	TerrainEditor2D _myTerrainEditor2D;
	public float BrushHardness = 2; 
	
	// Use this for initialization
	void Start () {
		_myTerrainEditor2D = GetComponent<TerrainEditor2D >();
		_myTerrainEditor2D.enabled = true;
	
	}
	
	public void editMesh(Vector3 pos,float brushSize)
	{
		
		
		for (int j = 0; j<20; j++) {
			Vector3 [] vertPos = _myTerrainEditor2D.GetVertsPos();
			for(int i = 0;i <vertPos.Length ;i+=2)
			{
				
				if(Vector2.Distance(vertPos[i],pos)<=brushSize)
				{
					var brushInterpolation = brushSize-Vector2.Distance(vertPos[i],pos);
					vertPos[i] -= new Vector3(0, brushInterpolation * BrushHardness);
					if (vertPos[i].y < 0.1f)
					{ 
						vertPos[i].y = 0.1f; 
					}
					if (vertPos[i].y > _myTerrainEditor2D.Height)
					{
						vertPos[i].y = _myTerrainEditor2D.Height;
					}
				}
			}
			_myTerrainEditor2D.EditMesh(vertPos);
			_myTerrainEditor2D.UpdateCollider();
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
