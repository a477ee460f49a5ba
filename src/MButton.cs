using UnityEngine;

/// <summary>
/// A sprite button: the engine's mouse messages call onDown, onClick and onCancel.
/// </summary>
public class MButton : MSprite {

	public System.Action<MButton> onClick;
	public System.Action<MButton> onDown;
	public System.Action<MButton> onCancel;

	// Off turns the collider off, so presses don't reach the button.
	public bool enable {
		set { collider2D.enabled = value; }
	}

	public void enableBtnOnSec (float seconds) {
		enable = false;
		Invoke ("enableBtn", seconds);
	}

	void enableBtn () {
		enable = true;
	}

	void OnMouseDown () {
		if (onDown != null) onDown (this);
	}

	void OnMouseUpAsButton () {
		if (onClick != null) onClick (this);
	}

	void OnMouseExit () {
		if (onCancel != null) onCancel (this);
	}
}
