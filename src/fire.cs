using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Empty behaviour with no logic.
/// </summary>
public class fire : MonoBehaviour {
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
