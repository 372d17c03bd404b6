/*
 * SetText writes s into the Text on the first child.
 */
using UnityEngine;
using UnityEngine.UI;

public class messanger : MonoBehaviour {

	public messanger(){}

	public void SetText(string s){
		transform.GetChild (0).GetComponent<Text> ().text = s;
	}
}
