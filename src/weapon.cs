/*
 * An item that stacks to 1. recountStats rebuilds its name and stats from the weapon table entry
 * for its id, its modifiers, its material and its tier. Using it switches the player to melee mode
 * with this slot selected.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class weapon : item{
	List<weaponModifier> modifiers;
	public float dmg;
	public float weigth, luck, range;
	public weaponMaterial material;
	public magicalAura enchant;
	public int tier;
	public bool unique;
	public weapon(int id, weaponMaterial mat, int hardcoreness): base(id){
		// Set after base(id), so it overrides the default of 64.
		maxStack = 1;
		material = mat;
		modifiers = new List<weaponModifier> ();
		tier = hardcoreness;
		// Replaces the table name set by the base constructor with the composed name.
		recountStats ();
	}
	public override bool useOrEquip(itemSlot slot){
		characterWalking c = GameObject.Find ("me").GetComponent<characterWalking> ();
		c.wType = characterWalking.weaponType.melee;
		c.selectedWeapon = slot;
		return false;
	}
	public string getName(){
		string s = ""; 
		foreach (weaponModifier ss in modifiers) {
			s += ss.name + ' ';
		}
		s += material.name + ' ';
		s += weaponCreator.weapons [id].name + ' '; //to musi być tutaj
		if (enchant != null)
			s += "of " + enchant.name;
		if (tier > 0)
			s += " <color=lime>+" + tier.ToString () + "</color>";
		if (tier < 0)
			s += " <color=red>" + tier.ToString () + "</color>";
		// Subtracting 32 turns an ASCII lowercase first letter into uppercase, for example 'i'
		// into 'I'.
		char t = (char)(s [0] - 32);
		s = s.Remove (0, 1);
		s = s.Insert (0, t.ToString ());
		return s;
	}
	public override string description(){
		return name + "\nDamage: " + dmg.ToString ("F2") + "\nWeigth: " + weigth.ToString ("F2") + "\nPrice: " + price.ToString ("F2") + "\nLuck: " + luck.ToString ("F2");
	}
	public void recountStats(){//kupkaty matematyki
		// The name is rebuilt first, so calling this after changing enchant or tier refreshes the
		// "of" suffix and the tier tag.
		name = getName ();
		dmg = weaponCreator.weapons [id].dmgModifier;
		foreach (weaponModifier s in modifiers) {
			dmg *= s.dmgModifier;
		}
		dmg *= material.dmgModifier;
		// Each tier multiplies damage by 1.1: tier 2 gives 1.21 times, tier -1 about 0.909.
		dmg *= Mathf.Pow(1.1f, tier);

		// Weight and range ignore tier.
		weigth = weaponCreator.weapons [id].weigthModifier;
		foreach (weaponModifier s in modifiers) {
			weigth *= s.weigthModifier;
		}
		weigth *= material.weigthModifier;
		
		price = weaponCreator.weapons [id].priceModifier;
		foreach (weaponModifier s in modifiers) {
			price *= s.priceModifier;
		}
		price *= material.priceModifier;
		// Price rises by 1.75 per tier, so tier 2 costs 3.0625 times the base.
		price *= Mathf.Pow(1.75f, tier);

		luck = weaponCreator.weapons [id].luckModifier;
		foreach (weaponModifier s in modifiers) {
			luck *= s.luckModifier;
		}
		luck *= material.luckModifier;
		// Luck rises more gently, by 1.05 per tier.
		luck *= Mathf.Pow(1.05f, tier);

		range = weaponCreator.weapons [id].rangeModifier;
		foreach (weaponModifier s in modifiers) {
			range *= s.rangeModifier;
		}
		range *= material.rangeModifier;
	}
}
