/*
 * Starts the ParticleSystem on the same object; if the object has none, play throws.
 */
using UnityEngine;

public class CFX_MyScript : MonoBehaviour {

	public void play () {
		particleSystem.Play ();
	}
}
