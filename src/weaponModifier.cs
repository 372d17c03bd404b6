/*
 * Holds a name and five stat values; weaponCreator uses it for base weapon stats and, through
 * weaponMaterial, for material values.
 */
using UnityEngine;

/// <summary>
/// weapon modifiers multiply a weapon's default stats.
/// </summary>
public class weaponModifier {
	public string name;
	public float dmgModifier;
	public float weigthModifier;
	public float priceModifier;
	public float luckModifier;
	public float rangeModifier;

	public weaponModifier(string name1, float dmg, float weigth, float price, float luck, float range){
		name = name1;
		dmgModifier = dmg;
		weigthModifier = weigth;
		priceModifier = price;
		luckModifier = luck;
		rangeModifier = range;
	}
}
