/*
 * When left reaches zero, ends the object's effect and then destroys the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class destroyAfter : MonoBehaviour {
	public int left; 
	void FixedUpdate () {
		left--;
		if (left == 0) {

			GetComponent<effect>().EndEffect();
			Destroy(gameObject);
		}
	}
}
