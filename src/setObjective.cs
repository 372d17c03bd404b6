/*
 * Set stores this object as questHandler's selected objective.
 */
using UnityEngine;

public class setObjective : MonoBehaviour {

	public setObjective(){}

	public void set(){
		questHandler.selectedObjective = gameObject;
	}
}
