/*
 * Each frame, enables the Projector only when globalVariables.qualityLevel is 420.
 */
using UnityEngine;

public class displatIfQuality : MonoBehaviour {
	public int q;
	void Update () {
		GetComponent<Projector> ().enabled = globalVariables.qualityLevel == 420;
	}
}
