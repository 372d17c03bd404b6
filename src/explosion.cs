/*
 * Lives for 140 physics ticks and deals magic damage to the characterWalking on a collider's
 * parent only during the first 30 ticks.
 */
using UnityEngine;

public class explosion : MonoBehaviour {
	public int damage;
	// Use this for initialization
	void Start () {
	
	}
	int tcks = 140;
	void FixedUpdate(){
		tcks--;
		if (tcks == 0)
			Destroy (gameObject);
	}
	void OnTriggerEnter(Collider col){
		// Hits are resolved on the collider's parent, so a collider with no parent is ignored.
		Transform T = col.gameObject.transform.parent;
		if (T != null && tcks > 110) {
			characterWalking cw = T.gameObject.GetComponent<characterWalking>();
			if (cw != null) {
				cw.getAttacked (gameObject, damage, characterWalking.damageType.magic);
			}
		}
	}
}
