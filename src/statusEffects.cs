/*
 * Publishes the inspector array go1 as the static go at Start, for global access.
 */
using UnityEngine;

public class statusEffects : MonoBehaviour {
    public GameObject[] go1;
    public static GameObject[] go;
	void Start () {
        go = go1;
	}
	
	void Update () {
		
	}
}
