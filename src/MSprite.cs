/*
 * Sets a sprite's alpha and reads or sets its z rotation; alpha needs a SpriteRenderer on the
 * object.
 */
using UnityEngine;

public class MSprite : MUIComponent {

	public float alpha {
		set {
			// Color is a struct, so a copy is changed and written back.
			Color color = GetComponent<SpriteRenderer> ().color;
			color.a = value;
			GetComponent<SpriteRenderer> ().color = color;
		}
	}

	// The z rotation in degrees.
	public float rotation {
		get { return transform.eulerAngles.z; }
		set {
			Vector3 angles = transform.eulerAngles;
			angles.z = value;
			transform.eulerAngles = angles;
		}
	}
}
