/*
 * Start fills the static tables. WIds gets the item ids flagged in itemHandler.isWeapon1,
 * materials gets four weaponMaterials, weapons maps weapon ids to base-stat weaponModifiers, and
 * fist is built on materials[0]. GetWeapon builds a weapon from a given or random weapon id and a
 * random material, so Start must run first.
 */
using UnityEngine;
using System.Collections.Generic;

public class weaponCreator : MonoBehaviour {
	public static List<weaponMaterial> materials;
	public static Dictionary<int, weaponModifier> weapons;
	public static List<int> wIds;
	public static weapon fist;
	public Texture[] mats1;
	public static Texture[] mats;
	
	// Use this for initialization
	void Start () {
		mats = mats1;
		weapons = new Dictionary<int, weaponModifier>();
		materials = new List<weaponMaterial>();
		wIds = new List<int>();
		for (int i = 0; i < itemHandler.isWeapon1.Length; i++) {
			if(itemHandler.isWeapon1[i]){
				wIds.Add(i);
			}
		}
		// Arguments are id, name, damage, weight, price, luck, range and colour. List order
		// differs from id order, so materials[0] is steel, id 2.
		materials.Add (new weaponMaterial(2, "steel", 1.0f, 1.0f, 1.00f, 1f, 1f, new Color(0.85f, 0.85f, 0.85f)));
		materials.Add (new weaponMaterial(1, "iron", 0.8f, 1.3f, 0.6f, 1f, 1f, new Color(0.6f, 0.6f, 0.6f)));
		materials.Add (new weaponMaterial(4, "platinium", 1.5f, 1.2f, 5.0f, 1.3f, 1f, new Color(0.9f, 0.9f, 1f)));
		materials.Add (new weaponMaterial(3, "golden", 1.3f, 0.8f, 3.0f, 1.2f, 1f, Color.yellow));
		// Arguments are name, damage, weight, price, luck and range.
		weapons[1] = new weaponModifier("shortsword", 4f, 5f, 10f, 1.0f, 15f);
		weapons[5] = new weaponModifier("battleaxe", 8f, 12f, 20f, 1.0f, 18);
		weapons[6] = new weaponModifier("halberd", 10f, 30f, 50f, 1.0f, 24);
		weapons[7] = new weaponModifier("mace", 9f, 15f, 20f, 1.0f, 19);
		weapons[8] = new weaponModifier("longsword", 6.5f, 8f, 30f, 1.0f, 19);
		weapons[9] = new weaponModifier("dagger", 2.5f, 2f, 12f, 2.0f, 12);
		weapons[10] = new weaponModifier("waraxe", 5.5f, 9f, 23f, 1.0f, 17);
		weapons[11] = new weaponModifier("fang", 4.5f, 8f, 60f, 1.4f, 17);
		fist = new weapon(1, materials[0], 0);
	}

	public static weapon getWeapon(int id, int fajnosc){
		// An id of -1 picks a random entry of wIds; the integer Random.Range excludes its maximum,
		// so any index up to Count-1 can come up.
		if (id == -1) {
			id = wIds[ UnityEngine.Random.Range(0, wIds.Count)];
		}
		return new weapon(id, materials[UnityEngine.Random.Range(0, materials.Count)], fajnosc);
	}

	// Update is called once per frame
	void Update () {
	}
}
