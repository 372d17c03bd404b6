using UnityEngine;

/// <summary>
/// Homes on the target at a fixed speed per tick and hits when closer than radius.
/// </summary>
public class fixedTargetProjectile : MonoBehaviour {
	public characterWalking cw;//kto
	public Transform target;//na cel
	public float speed;//szybkość
	public float radius;//promień 
	public float damage;//damage
	void FixedUpdate () {
		if (!globalVariables.paused) {
			// A target destroyed in flight (removed far off or unloaded) ends the projectile.
			if (!target) { Destroy (gameObject); return; }
			Vector3 dist = target.position - transform.position;//przesunięcie w stronę celu
			if (dist.magnitude < radius) {//atak
				// The hit deals magic damage and adds effect 3 for 240 ticks at one sixth of the
				// damage, e.g. 30 damage gives 5.
				target.gameObject.GetComponent<characterWalking> ().getAttacked (cw.gameObject, damage, characterWalking.damageType.magic);
				target.gameObject.GetComponent<characterWalking> ().addEffect (3, 240, damage / 6.0f);
				Destroy (gameObject);
			} else {//przesunięcie
				// Normalises the offset to move exactly speed units each tick, facing the travel
				// direction.
				dist = dist / dist.magnitude * speed;
				transform.rotation = Quaternion.LookRotation (dist, Vector3.up);
				transform.position += dist;
			}
		}
	}
}
