using UnityEngine;

public class enemySpawner : MonoBehaviour {
	public GameObject[] mobs1;
	static GameObject[] mobs;
	public static int mobNumber;
	static int mx;
	static int maxMobs;
	public int maxMobs1;
	// Use this for initialization
	void Start () {
		// Start copies the inspector fields into statics, so RandomizeMob can be called without an
		// instance.
		mx = mobs1.Length;
		mobs = mobs1;
		maxMobs = maxMobs1;
	}
	
	public static void RandomizeMob(int x, int z){
		if (!globalVariables.mobSpawning)
			return;
		// Integer Random.Range excludes 300, so each call spawns with a chance of 1 in 300, and
		// only while mobNumber is below maxMobs.
		if(Random.Range(0,300) == 0 && mobNumber < maxMobs && terrainMaker.biom(x,z) != 6){
			mobNumber++;
			int a = Random.Range(0, mx);
			GameObject g = MonoBehaviour.Instantiate (mobs [a]);
			g.GetComponent<characterWalking> ().characterX = x;
			g.GetComponent<characterWalking> ().characterZ = z;
		}
	}
}
