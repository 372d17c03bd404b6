/*
 * Change flips each object in g between active and inactive.
 */
using UnityEngine;

public class changeState : MonoBehaviour {
	public GameObject[] g;

	public changeState(){}

	public void Change(){
		foreach(GameObject q in g){
			q.SetActive (!q.activeSelf);
		}
	}
}
