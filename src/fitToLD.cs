using UnityEngine;

/// <summary>
/// Camera field is declared but unused; the behaviour has no logic.
/// </summary>
public class fitToLD : MonoBehaviour {
	Camera c;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
