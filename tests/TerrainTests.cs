/*
 * Loads the Game scene at a chosen level and checks the generated terrain and its start and finish
 * pieces. It also checks the spawned enemies and bonuses and how a mesh brush changes vertices and
 * the edge collider.
 */
using UnityEngine;
using Xunit;

public class TerrainTests
{
	[Fact]
	public void RandomTerrain_GrowsWithTheLevelAndSpawnsAlongIt ()
	{
		Play.Start (level: 2);
		var terrain = Play.Find ("terrain");
		var editor = terrain.GetComponent<TerrainEditor2D> ();
		Assert.Equal (new[] { 200f, 50, 20 }, new[] { editor.Width, editor.Height, editor.RndHillsCount });
		Assert.Equal (new Vector3 (10, -25), terrain.transform.position);
		// The finish piece sits at the terrain's x of 10 plus its width of 200.
		Assert.Equal (new Vector3 (210, -25), Play.Find ("finishTerrain").transform.position);
		var points = terrain.GetComponent<EdgeCollider2D> ().points;
		var enemies = Engine.objects.FindAll (o => o.name == "enemy(Clone)");
		Assert.Equal (5, enemies.Count);
		Assert.Equal (5, Engine.objects.FindAll (o => o.name == "bonus(Clone)").Count);
		// The first enemy is placed from collider point 37, shifted 10 right, 20 down and to a z
		// of -1.
		Assert.Equal (new Vector3 (points[37].x + 10, points[37].y - 20, -1), enemies[0].transform.position);
		Assert.Equal ("x0", Play.Find ("TextMeshScore").GetComponent<tk2dTextMesh> ().text);
		Assert.True (terrain.GetComponent<EdgeCollider2D> ().enabled);
	}

	[Fact]
	public void FixedTerrain_StartPieceMovesAndFinishPieceStays ()
	{
		Play.Start ();
		var start = Play.Find ("startTerrain");
		Assert.Equal (new Vector3 (-40, -25), start.transform.position);
		// At level 1 the finish piece is 200 units right of the start piece.
		Assert.Equal (new Vector3 (160, -25), Play.Find ("finishTerrain").transform.position);
		var collider = start.GetComponent<EdgeCollider2D> ();
		Assert.True (collider.enabled);
		Assert.Equal (51, collider.points.Length);
		Assert.All (collider.points, p => Assert.Equal (25, p.y));
	}

	[Fact]
	public void Brush_LowersSurfaceVerticesInReachDownToTheFloor ()
	{
		Play.Start ();
		var terrain = Play.Find ("terrain");
		var editor = terrain.GetComponent<TerrainEditor2D> ();
		editor.CreateTerrain ();
		// A brush at (10, 0) with reach 30 should lower vertex 20 to 0.1 and vertex 21 to 0. It
		// should leave vertex 54 at 25 and carry the change into the collider.
		terrain.GetComponent<MyTestScrip> ().editMesh (new Vector3 (10, 0), 30);
		var verts = editor.GetVertsPos ();
		Assert.Equal (0.1f, verts[20].y);
		Assert.Equal (0, verts[21].y);
		Assert.Equal (25, verts[54].y);
		Assert.Equal (0.1f, terrain.GetComponent<EdgeCollider2D> ().points[10].y);
	}
}
