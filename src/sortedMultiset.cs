/*
 * Empty classes: sortedMultiset is not a MonoBehaviour, and setNode has no members.
 */
using UnityEngine;

public class sortedMultiset {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
public class setNode
{

}
