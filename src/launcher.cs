/*
 * Pressing left Shift spawns the projectile prefab at this transform's position and rotation.
 */
using UnityEngine;

public class launcher : MonoBehaviour {
	public GameObject projectile;
	void Start () {
	
	}
	public GameObject launch(){
		return Instantiate (projectile, transform.position, transform.rotation);
	}
	void Update () {
		if (Input.GetKeyDown (KeyCode.LeftShift))
			launch ();
	}
}
