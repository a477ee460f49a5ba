using UnityEngine;

/// <summary>
/// Base of the game's screens: the back key goes to OnBackClick, then every frame to OnUpdate.
/// </summary>
public class MScene : MonoBehaviour {

	void Awake () {
		InitGui ();
	}

	protected virtual void InitGui () {
	}

	void Update () {
		// Escape is the phone's back key.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			OnBackClick ();
		}
		OnUpdate ();
	}

	protected virtual void OnBackClick () {
	}

	protected virtual void OnUpdate () {
	}

	public MButton getButton (string name) {
		return GameObject.Find (name).GetComponent<MButton> ();
	}
}
