using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the Image only while the player's mode equals m.
/// </summary>
public class displayIfMode : MonoBehaviour {
	public characterWalking.Mode m;
	characterWalking cw;
	Image im;
	// Use this for initialization
	void Start () {
		cw = GameObject.Find ("me").GetComponent<characterWalking>();
		im = GetComponent<Image> ();
	}
	
	// Update is called once per frame
	void Update () {
		// Writes enabled only when it differs from the wanted state.
		if ((cw.mode == m) != im.enabled) {
			im.enabled = cw.mode == m;
		}
	}
}
