/*
 * Set stores this object as questHandler's selected quest.
 */
using UnityEngine;

public class setQuest : MonoBehaviour {

	public setQuest(){}

	public void Set(){
		questHandler.selectedQuest = gameObject;
	}
}
