// Stand-in for 2D Toolkit's text mesh (a third-party asset): it only holds what it would draw.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Color color = new Color (1, 1, 1);
}
