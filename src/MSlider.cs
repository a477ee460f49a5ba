/*
 * Holds a bar's value, which Scenes.Command prints for active objects.
 */
using UnityEngine;

public class MSlider : MUIComponent {

	public float value;
}
