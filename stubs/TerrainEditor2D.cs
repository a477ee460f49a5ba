// Small working replacement for the 2D terrain editor asset: a strip of vertex pairs across Width,
// the surface vertex at each even index and its bottom vertex at the odd index after it.
using System.Linq;
using UnityEngine;

public class TerrainEditor2D : MonoBehaviour
{
	public float Width, Height, RndHeight, RndAmplitude, TextureSize, LeftFixedPoint, RightFixedPoint, CapTextureTiling;
	public int RndHillsCount;
	public Material MainMaterial;
	public bool FixSides;
	Vector3[] verts = new Vector3[0];

	// One vertex pair per unit of width, the surface at RndHeight.
	public void CreateTerrain ()
	{
		verts = new Vector3[((int)Width + 1) * 2];
		for (int i = 0; i < verts.Length; i++)
			verts[i] = new Vector3 (i / 2, i % 2 == 0 ? RndHeight : 0);
	}

	// Raises RndHillsCount cosine hills of up to RndAmplitude; FixSides holds the ends.
	public void RandomizeTerrain ()
	{
		float radius = Width / RndHillsCount;
		for (int h = 0; h < RndHillsCount; h++) {
			float centre = Random.Range (0, Width), amplitude = Random.Range (0, RndAmplitude);
			for (int i = 0; i < verts.Length; i += 2) {
				float d = Mathf.Abs (verts[i].x - centre);
				if (d < radius)
					verts[i].y += amplitude * (1 + Mathf.Cos (d / radius * Mathf.PI)) / 2;
			}
		}
		if (FixSides) {
			verts[0].y = LeftFixedPoint;
			verts[verts.Length - 2].y = RightFixedPoint;
		}
	}

	public void UpdateCollider () => GetComponent<EdgeCollider2D> ().points = verts.Where ((v, i) => i % 2 == 0).Select (v => (Vector2)v).ToArray ();
	public Vector3[] GetVertsPos () => (Vector3[])verts.Clone ();
	public void EditMesh (Vector3[] newVerts) => verts = newVerts;
}
