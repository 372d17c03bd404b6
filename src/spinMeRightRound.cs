/*
 * Rotates the object by kier degrees per axis each physics step, skipping paused steps unless
 * spinIfPaused is set.
 */
using UnityEngine;

public class spinMeRightRound : MonoBehaviour {
    public Vector3 kier ;
    Vector3 rot;
    public bool spinIfPaused;
	void Start () {
        rot = transform.rotation.eulerAngles;	
	}
    void FixedUpdate() {
        if (!globalVariables.paused || spinIfPaused) {
            rot += kier;
            transform.rotation = Quaternion.Euler(rot);
        }
    }
}
