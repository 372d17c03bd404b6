/*
 * The name and price of an item come from itemHandler's static tables by id, so itemHandler.Start
 * must run before any item, nullItem included, is built.
 */
using UnityEngine;
using UnityEngine.UI;

public class item {
	public int id;
	public string name;
	public float price;
	public int maxStack = 64;
	public item(int id){
		this.id = id;
		name = itemHandler.names1 [id];
		price = itemHandler.prices1 [id];
		// Id 15 stacks practically without limit; every other id stops at 64.
		if (id == 15)
			maxStack = 1000000000;
	}
	public static item nullItem = new item(0);
	/// <summary>
	/// Returns true only for ids 2, 3 and 14; id 4 switches to ranged mode and selects this slot,
	/// and like every other id it returns false.
	/// </summary>
	public virtual bool useOrEquip(itemSlot slot){
		characterWalking c = GameObject.Find ("me").GetComponent<characterWalking> ();
		switch (id) {
		case 2:
			c.getHealed (c.gameObject, 100);
			Log.LogEvent("UI_" + id.ToString());
			return true;
		case 3:
			// MP is clamped to maxMP, so 80 of 100 becomes 100, not 130.
			c.statistics.MP = Mathf.Clamp (c.statistics.MP + 50, 0, c.statistics.maxMP);
			Log.LogEvent("UI_" + id.ToString());
			return true;
		case 4:
			c.wType = characterWalking.weaponType.ranged;
			c.selectedWeapon = slot;
			return false;
		case 14:
			c.getHealed (c.gameObject, 10);
			Log.LogEvent("UI_" + id.ToString());
			return true;
		}
		return false;
	}
	public virtual string description(){
		string s = name + "\nPrice: " + price.ToString ("F2");
		switch (id) {
		case 14:
			s += "\nRaw but tasty.\n<color=lime>+10HP</color>";
			break;
		case 2:
			s += "\n<color=lime>+100HP</color>";
			break;
		case 3:
			s += "\n<color=blue>+50MP</color>";
			break;
		}
		return s;
	}
}
