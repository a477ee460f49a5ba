/*
 * Places this object right of its parent by an offset that grows with the attached MLabel's text
 * length, moving it only when that length changes.
 */
using UnityEngine;

public class LabelResize : MonoBehaviour {

	int size;

	// Use this for initialization
	void Start () {
		if(size != GetComponent<MLabel>().text.Length){
			size = GetComponent<MLabel>().text.Length;
			Vector3 newPos = transform.position;
			// At 0.15 per character plus 0.6, 10 characters give parent x + 2.1.
			newPos.x = 0.15f*size + transform.parent.transform.position.x + 0.6f;
			transform.position = newPos;
		}
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 newPos = transform.position;
		newPos.x = 0.15f*size + transform.parent.transform.position.x + 0.6f;

		if(size != GetComponent<MLabel>().text.Length){
			size = GetComponent<MLabel>().text.Length;
			newPos.x = 0.15f*size + transform.parent.transform.position.x + 0.6f;
			transform.position = newPos;
		}
	}
}
