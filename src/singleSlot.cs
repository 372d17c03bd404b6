/*
 * Draws one inventory slot each frame and uses its item on click. The background marks the
 * selected weapon, except at slot x 2, y 5, which always gets its own background. Weapons show
 * their tier and a weapon display, and other items show their sprite and count.
 */
using UnityEngine;
using UnityEngine.UI;

public class singleSlot : MonoBehaviour {
	public int x;
	public int y;
	public inventory inv;
	
	void Update()
	{
		if(inv.slots[y, x]==inv.cw.selectedWeapon)
		{
			GetComponent<Image>().sprite = globalVariables.slotBackgrounds[1];
		}
		else
			GetComponent<Image>().sprite = globalVariables.slotBackgrounds[0];
		
		if(y==5 && x==2)
			GetComponent<Image>().sprite = globalVariables.slotBackgrounds[4];
		
		if(itemHandler.isWeapon1[inv.slots[y, x].held.id])
		{
			// Tier text is blank at 0, lime with a plus when positive, and red with its own minus
			// when negative. For example, tier 3 shows +3.
			if(((weapon)inv.slots[y, x].held).tier==0)
			transform.Find("number").GetComponent<Text>().text = string.Empty;
			if(((weapon)inv.slots[y, x].held).tier>0)
			transform.Find("number").GetComponent<Text>().text = "<color=lime>+"+((weapon)inv.slots[y, x].held).tier+"</color>";
			if(((weapon)inv.slots[y, x].held).tier<0)
			transform.Find("number").GetComponent<Text>().text = "<color=red>"+((weapon)inv.slots[y, x].held).tier+"</color>";
			
			transform.Find("item").GetComponent<Image>().sprite = itemHandler.sprites1[0];
			
			transform.Find("weapon_displayer").GetComponent<weaponDisplayer>().Display((weapon)inv.slots[y, x].held, false);
		}
		else
		{
			transform.Find("weapon_displayer").GetComponent<weaponDisplayer>().Display(null, false);
			transform.Find("item").GetComponent<Image>().sprite = itemHandler.sprites1[inv.slots[y, x].held.id];
			
			if(inv.slots[y, x].count==0)
				transform.Find("number").GetComponent<Text>().text= string.Empty;
			else
				transform.Find("number").GetComponent<Text>().text= inv.slots[y, x].count.ToString();
		}
	}
	
	public void onclick()
	{
		Debug.Log("lel");
		// This only works outside dialog mode. When useOrEquip returns true, one unit is consumed,
		// and at zero the slot is emptied to item.nullItem.
		if(GameObject.Find("me").GetComponent<characterWalking>().mode != characterWalking.Mode.dialog)
		if(inv.slots[y, x].held.useOrEquip(inv.slots[y, x]))
		{
			inv.slots[y, x].count--;
			if(inv.slots[y, x].count==0)
				inv.slots[y, x].held = item.nullItem;
		}
	}
}
