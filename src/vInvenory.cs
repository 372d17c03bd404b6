/*
 * Shows an inventory as a 6 by 3 grid of slot objects and turns touch input into actions on it.
 * Start finds each slot and its item, number and weapon_displayer children by path. On every
 * physics step while active, each slot is redrawn from inv and hit-tested against
 * touchInput.position. After a press over a slot, a double tap uses or equips its item, a single
 * tap sends dialog to the hand slot, and a hold moves the item into the hand. The panel shuts
 * itself once eqLeft is inactive.
 */
using UnityEngine;
using UnityEngine.UI;

public class vInvenory : MonoBehaviour {
	private inventory displayed;
	public static GameObject el;
	
	public bool isActive;
	GameObject[,] slots = new GameObject[6, 3];
	/// <summary>
	/// The third index picks the slot's item image (0), number text (1) or weapon displayer (2).
	/// </summary>
	GameObject[,,] slotComponents = new GameObject[6, 3, 3];


	public inventory inv1;
	[SerializeField]
	public inventory inv{
		get {
			return inv1;
		}
		set {
			inv1 = value;
		}
	}
	
	// Use this for initialization
	void Start () {
		el = GameObject.Find("eqLeft");
		for (int i = 0; i < 6; i++) {
			for (int j = 0; j < 3; j++) {
				GameObject g = transform.Find("main/row " + i + "/slot " + j).gameObject;
				slots[i, j] = g;
				slotComponents[i, j, 0] = g.transform.Find("item").gameObject;
				slotComponents[i, j, 1] = g.transform.Find("number").gameObject;
				slotComponents[i, j, 2] = g.transform.Find("weapon_displayer").gameObject;
			}
		}
	}

	public void setActive(bool b){
		isActive = b;
	}
	
	// Update is called once per frame
	void Update () {
	}

	void updateSlot(int i, int j){
		GameObject s = slots[i, j];
		// The selected weapon's slot gets background 1 and the others get 0, but slot 5,2 is
		// always given background 4.
		if (inv.slots[i, j] == inv.cw.selectedWeapon) {
			s.GetComponent<Image>().sprite = globalVariables.slotBackgrounds[1];
		} else {
			s.GetComponent<Image>().sprite = globalVariables.slotBackgrounds[0];
		}
		if (i == 5 && j == 2) {
			s.GetComponent<Image>().sprite = globalVariables.slotBackgrounds[4];
		}
		// This is an exact type test, so a subclass of weapon takes the non-weapon branch.
		if (inv.slots[i, j].held.GetType() == typeof(weapon)) {
			// Tier text is blank at 0, green with a plus sign above 0, and red below 0.
			if (((weapon)inv.slots[i,j].held).tier == 0) {
				slotComponents[i, j, 1].GetComponent<Text>().text = string.Empty;
			}
			if (((weapon)inv.slots[i,j].held).tier > 0) {
				slotComponents[i, j, 1].GetComponent<Text>().text = "<color=lime>+" + ((weapon)inv.slots[i,j].held).tier + "</color>"; 
			}
			if (((weapon)inv.slots[i,j].held).tier < 0) {
				slotComponents[i, j, 1].GetComponent<Text>().text = "<color=red>" + ((weapon)inv.slots[i,j].held).tier + "</color>"; 
			}
			slotComponents[i, j, 0].GetComponent<Image>().sprite = itemHandler.sprites1[0];
			slotComponents[i, j, 2].GetComponent<weaponDisplayer>().Display ((weapon)inv.slots[i, j].held, false);
		} else {
			// A non-weapon in the selected slot clears the selection.
			if (inv.slots[i, j] == inv.cw.selectedWeapon){
				inv.cw.selectedWeapon = null;
			}
			slotComponents[i, j, 2].GetComponent<weaponDisplayer>().Display (null, false);
			slotComponents[i, j, 0].GetComponent<Image>().sprite = itemHandler.sprites1[inv.slots[i, j].held.id];
			// A count of 0 shows no number.
			if(inv.slots[i, j].count == 0){
				slotComponents[i, j, 1].GetComponent<Text>().text = string.Empty;
			}
			else{
				slotComponents[i, j, 1].GetComponent<Text>().text = inv.slots[i, j].count.ToString();
			}
		}
	}

	vSlot pressedSlot;
	int i1;
	int j1;

	void FixedUpdate(){
		if (!el.activeSelf) {
			isActive = false;
			gameObject.SetActive(false);
		}
		if(isActive){
			for (int i = 0; i < 6; i++) {
				for (int j = 0; j < 3; j++) {
					GameObject s = slots[i, j];
					updateSlot(i, j);
					// The touch is hit-tested against the slot rect in the rect's local space; the
					// last slot under a press is remembered in pressedSlot, i1 and j1.
					if(s.GetComponent<vSlot>().t.rect.Contains(touchInput.position - s.GetComponent<vSlot>().t.position)){
						globalVariables.handSlot.GetComponent<hand>().hover =  inv.slots[i, j];
						if(touchInput.pressed){
							pressedSlot = s.GetComponent<vSlot>();
							i1 = i;
							j1 = j;
						}
					}
				}
			}
		}
		// PressedSlot stays set after release, so taps apply to the last pressed slot while the
		// last press position still lies in it.
		if(pressedSlot != null){
			if(pressedSlot.t.rect.Contains(touchInput.position - pressedSlot.t.position) && isActive){
				if(touchInput.doubleTapped){
					// A true result from useOrEquip consumes one; a count of 0 then empties the
					// slot to item.nullItem.
					if(inv.slots[i1, j1].held.useOrEquip(inv.slots[i1, j1])){
						inv.slots[i1, j1].count--;
					}
					if(inv.slots[i1, j1].count == 0){
						inv.slots[i1, j1].held = item.nullItem;
					}
				}
				if(touchInput.singleTapped){
					globalVariables.handSlot.SendMessage("dialog");
				}
				// This runs only when the hand's item id is 0; the count is copied to the hand
				// before the slot's count is zeroed.
				if(touchInput.held && globalVariables.handSlot.GetComponent<hand>().inHand.held.id == 0){
					vSlot.hand1.inHand.held = inv.slots[i1, j1].held;
					inv.slots[i1, j1].held = item.nullItem;
					vSlot.hand1.inHand.count = inv.slots[i1, j1].count;
					inv.slots[i1, j1].count = 0;
					vSlot.hand1.held = inv.slots[i1, j1];
				}
			}
		}
	}
}
