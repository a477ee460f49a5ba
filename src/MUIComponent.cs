/*
 * Base of the UI widgets: each setter changes one axis of the local scale and keeps the others.
 */
using UnityEngine;

public class MUIComponent : MonoBehaviour {

	// The widget's unscaled width.
	public float width;

	public float scaleX {
		set {
			Vector3 scale = transform.localScale;
			scale.x = value;
			transform.localScale = scale;
		}
	}

	public float scaleY {
		set {
			Vector3 scale = transform.localScale;
			scale.y = value;
			transform.localScale = scale;
		}
	}
}
