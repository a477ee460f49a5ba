using UnityEngine;

public class BulletScript : MonoBehaviour {

	// 0 automatic, 1 RPG, 2 sniper, 3 grenade.
	public int index;
}
