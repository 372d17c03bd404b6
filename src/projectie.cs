/*
 * Moves a projectile each physics step. It eases 0.5 per step toward 36 above the terrain height
 * at its tile, and moves forward at a speed that falls by speedLoss per step down to zero. Hitting
 * a collider whose parent has characterWalking calls getAttacked and adds effect 2. Any trigger
 * then spawns the explosion and destroys the projectile.
 */
using UnityEngine;

public class projectie : MonoBehaviour {
	
	public float speed, speedLoss;
	public GameObject explosion;
	// Use this for initialization
	void Start () {
		
	}
	
	void FixedUpdate()
	{
		float targetH=36+terrainMaker.getH(Mathf.RoundToInt(transform.position.x/8), Mathf.RoundToInt(transform.position.z/8));
		Vector3 v = transform.position;
		if(v.y<targetH)
			v.y += 0.5f;
		if(v.y>targetH)
			v.y -= 0.5f;
		transform.position=v;
		speed -= speedLoss;
		if(speed<0)
			speed=0;
		transform.position += speed*(transform.rotation*Vector3.forward);
	}
	
	void OnTriggerEnter(Collider col)
	{
		Transform parent = col.gameObject.transform.parent;
		if(parent != null)
		{
			characterWalking walk = parent.gameObject.GetComponent<characterWalking>();
			if(walk != null)
			{
				walk.getAttacked(gameObject, 2f, characterWalking.damageType.magic);
				walk.addEffect(2, 240, 10);
			}
		}
		Instantiate(explosion, transform.position, explosion.transform.rotation);
		Destroy(gameObject);
	}
}
