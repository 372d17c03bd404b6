using UnityEngine;

/// <summary>
/// Keeps this object at g's position plus offset pr every frame.
/// </summary>
public class follow : MonoBehaviour {
	public GameObject g;
	public Vector3 pr;//przesunięcie względem obiektu
	// Update is called once per frame
	void Update () {
		transform.position = g.transform.position + pr;
	}
}
