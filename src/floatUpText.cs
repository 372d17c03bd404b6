/*
 * Fades the TextMesh and lifts it by speed on each unpaused frame, then destroys the object after
 * maxTime frames.
 */
using UnityEngine;

public class floatUpText : MonoBehaviour {
	float time;
	public int maxTime;
	public float speed;

	public floatUpText(){}

	// Update is called once per frame
	void Update () {
		if(!globalVariables.paused){
			time ++;
			if (time > maxTime) {
				Destroy (gameObject);
			}
			Color c = GetComponent<TextMesh>().color;
			// Time is a float, so this divides exactly: halfway to maxTime the alpha is 0.5.
			c.a = 1 - time / maxTime;
			GetComponent<TextMesh>().color = c;
			Vector3 o = transform.position;
			o.y += speed;
			transform.position = o;
		}
	}
}
