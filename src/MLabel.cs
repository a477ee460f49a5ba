/*
 * Holds a label's text, which Scenes.Command shows for active objects.
 */
using UnityEngine;

public class MLabel : MUIComponent {

	public string text = "";
}
