using UnityEngine;

public static class RendererExtensions {

	/// <summary>
	/// Whether the renderer's object lies in the camera's orthographic view.
	/// </summary>
	public static bool IsVisibleFrom (this Renderer renderer, Camera camera) {
		Vector3 pos = renderer.transform.position;
		Vector3 centre = camera.transform.position;
		return Mathf.Abs (pos.x - centre.x) <= camera.orthographicSize * camera.aspect
			&& Mathf.Abs (pos.y - centre.y) <= camera.orthographicSize;
	}
}
