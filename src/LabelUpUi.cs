using UnityEngine;

public class LabelUpUi : MLabel {

	public string sortingLayerName;
	public int order = 3;
	public int layer = 3;

	// Use this for initialization
	void Start () {
		// Assigned last, sortingLayerName decides the sorting layer over the numeric ID set before
		// it.
		GetComponent<MeshRenderer>().sortingOrder = order;
		GetComponent<MeshRenderer>().sortingLayerID = layer;
		GetComponent<MeshRenderer>().sortingLayerName = sortingLayerName;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
