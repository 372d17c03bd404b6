/*
 * Turns mouse button 0, sampled each physics step, into static flags for other scripts. Tapped and
 * pressedNow mark a press's first step, held marks more than 10 steps down, and there are single
 * and double taps and the latest press position.
 */
using UnityEngine;

public class touchInput : MonoBehaviour {
	int lastPressed;
	int timePressed;
	
	public static bool pressed;
	public static bool tapped;

	public static bool singleTapped;
	public static bool doubleTapped;

	public static bool held;
	public static bool lastHeld;

	public static bool pressedNow;

	public static Vector3 position;

	bool wasDoubletap;

	void Update () {
	
	}

	void FixedUpdate(){
		tapped = !pressed && Input.GetMouseButton(0);
		if (tapped) {
			wasDoubletap = false;
		}
		pressed = Input.GetMouseButton(0);
		pressedNow = pressed && timePressed == 0;
		if (pressed) {
			timePressed++;
		} else {
			timePressed = 0;
		}


		// A double tap is a new press that starts fewer than 10 steps after the previous pressed
		// step, when that press was not a hold.
		doubleTapped = (lastPressed < 10 && tapped && !lastHeld);
		if(doubleTapped){
			lastHeld = true;
			wasDoubletap = true;
		}
		// A single tap fires on the tenth step after the last pressed step, unless that press was
		// a hold or a double tap.
		singleTapped = (lastPressed == 10 && !lastHeld && !wasDoubletap);
		if (pressed) {
			position = Input.mousePosition;
		}

		if (pressed) {
			lastPressed = 0;
		}
		lastPressed++;

		held = (timePressed > 10);

		if (pressed) {
			lastHeld = held;
		}
	}
}
