/*
 * Sets the font size each frame to scale times the screen height, truncated to an integer.
 */
using UnityEngine;
using UnityEngine.UI;

public class scaleTextSizeToscreen : MonoBehaviour {
	public float scale;
	
	void Update () {
		GetComponent<Text>().fontSize = (int)(scale*Screen.height);
	}
}
