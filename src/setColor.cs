/*
 * Swaps the renderer's material for entry m of mat.
 */
using UnityEngine;

public class setColor : MonoBehaviour {
	public Material[] mat;
	
	public void set (int m) {
		GetComponent<Renderer>().material = mat[m];
	}
}
