using UnityEngine;

/// <summary>
/// weapon material defines weapon colour(immulating it's actual material).
/// </summary>
public class weaponMaterial : weaponModifier {
	public Color color;
	public int id;

	public weaponMaterial(int id1, string name1, float dmg, float weigth, float price, float luck, float range, Color col) : base(name1, dmg, weigth, price, luck, range){
		id = id1;
		color = col;
	}
}
