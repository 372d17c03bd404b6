/*
 * Picks the registered clickable object nearest a point, comparing only x and z, or returns null
 * when none lies within 20 units.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class clickHelper{
	const float dist = 20;
	public static List<GameObject> clickable = new List<GameObject> ();
	static GameObject clickPointer;
	public static GameObject checkPos(Vector3 pos){
		GameObject res = null;
		float minDist = 1000;
		foreach (GameObject g in clickable) {
			pos.y = 0;
			Vector3 poss = g.transform.position;
			poss.y = 0;
			float dst = (pos-poss).magnitude;
			// The starting minDist of 1000 never decides anything, because dist already limits
			// matches to 20.
			if (dst < dist && dst < minDist) {
				minDist = dst;
				res = g;
			}
		}
		return res;
	}
}
