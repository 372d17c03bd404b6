using UnityEngine;

/// <summary>
/// Copies the camera rotation so the object faces it.
/// </summary>
public class lookAtCam : MonoBehaviour {
	GameObject cam;
	// Use this for initialization
	void Start () {
		cam = GameObject.Find ("cam");
	}
	// Update is called once per frame
	void Update () {
		transform.rotation = cam.transform.rotation;
	}
}
