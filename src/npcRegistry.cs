/*
 * Start sets a static NPC record dictionary and a static reference to this component.
 * SpawnHumanoid instantiates the humanoid prefab and places it at x, z. NPCRegister is a plain
 * record.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityStandardAssets.ImageEffects;

public class npcRegistry : MonoBehaviour {
	public static Dictionary<int, NPCRegister> npcs;
	public static npcRegistry reg;

	public string[,] HumanNames;

	public GameObject humanoidPrefab;

	public enum NPCType{
		Guard,
		Baron,
		Merchant
	}

	public void Start(){
		npcs = new Dictionary<int, NPCRegister>();
		reg = this;
	}

	void SpawnHumanoid(int x, int z, int level, string type){
		// The seed comes from position: x 2 and z 5 give 2479.
		SeedRandomer s = new SeedRandomer(x * 1237 + z);
		GameObject human = Instantiate(reg.humanoidPrefab);
		human.GetComponent<characterWalking>().characterX = x;
		human.GetComponent<characterWalking>().characterZ = z;

	}

	void Die(int id){

	}

	// Update is called once per frame
	void Update () {
	}
}

public class NPCRegister{
	int id;
	bool isSpawned;
	int x;
	int z;
	GameObject g;
}
