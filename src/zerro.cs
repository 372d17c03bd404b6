using UnityEngine;

public class zerro : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Pins the object to the world origin every frame.
		transform.position = Vector3.zero;
	}
}
