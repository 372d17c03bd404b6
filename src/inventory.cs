using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Six by three grid; items fill slots in an order shuffled once in Start, and slot (5,2) is never
/// used.
/// </summary>
public class inventory : MonoBehaviour {
	public enum inventoryType{
		empty, human, bear, chick, demon_brawler, sheep
	}
	public characterWalking cw;
	public inventoryType typ;
	List<int> slotOrder = null;
	public itemSlot[,] slots = new itemSlot[6,3];//na ekranie
	void Start () {
		cw = GetComponent<characterWalking> ();
		// Every slot starts holding nullItem so reads never meet null.
		for (int i = 0; i < 6; i++) {//stworz sloty by nie one nie null byle dziwne błędy 
			for (int j = 0; j < 3; j++) {
				slots [i, j] = new itemSlot ();
			}
		}
		List<int> l = new List<int> ();

		for (int i = 0; i < 18; i++) {
			l.Add (i);
		}
		slotOrder = new List<int> ();
		// Random permutation of 0 to 17; each entry r gives slot (r / 3, r % 3), e.g. 17 gives
		// (5,2).
		for (int i = 0; i < 18; i++) {
			int r = Random.Range (0, l.Count);
			slotOrder.Add (l [r]);
			l.RemoveAt (r);
		}
		// Needs cw, which is set above.
		addItems (); //dodaj nowe przedmioty zalezne od rodzaju ekwipunku
	}
	public int ItemCount(item it){//ile mamy w ekwipunku danego przedmiotu
		int c = 0;
		for (int i = 0; i < 6; i++) {
			for (int j = 0; j < 3; j++) {
				// Walks the shuffled order, skipping the unused slot (5,2).
				int r = slotOrder [j * 6 + i];
				int x = r % 3;
				r /= 3;
				if (r == 5 && x == 2)
					continue;
				if (slots [r, x].held.id == it.id)
					c += slots [r, x].count;
			}
		}
		return c;
	}
	/// <summary>
	/// Fills starting items by creature type; human and demon_brawler also equip their weapon.
	/// </summary>
	void addItems(){//dodaj nowe przedmioty cw (człowiekowi ktoś może zabierać przedmioty jak w spyro)
		switch (typ) {
		case inventoryType.human:
			addItem (new item (2), Random.Range (16, 32));
			addItem (new item (3), Random.Range (16, 32));
			weapon w = weaponCreator.getWeapon (-1, 2);
			cw.selectedWeapon = addItem (w, 1);
			addItem (new item (4), 1);
			addItem (new item(15), Random.Range(15,1000));
			break;
		case inventoryType.bear:
			addItem (new item (12), 1);
			addItem (new item (13), Random.Range (3, 7));
			addItem (new item (14), Random.Range (2, 5));
			break;
		case inventoryType.chick:
			// Range with int bounds excludes the top, so this always gives 1.
			addItem (new item (14), Random.Range (1, 2));
			break;
		case inventoryType.demon_brawler:
			weapon ww = weaponCreator.getWeapon (-1, 6);
			ww.enchant =  new fireAura(7);
			ww.recountStats ();//nazwa z "of flames"
			cw.selectedWeapon = addItem (ww, 1);
			addItem (new item(15), Random.Range(1000,10000));
			break;
		case inventoryType.sheep:
			addItem (new item (14), Random.Range (2, 3));
			break;
		}
	}
	void Update () {
		// Cleared every frame so anything dropped into (5,2) vanishes.
		slots [5, 2].count = 0;//jest zbędny sokoł magiczny słotów
		slots [5, 2].held = item.nullItem;
	}
	/// <summary>
	/// Returns the last slot written; weapons take one empty slot, other items stack up to maxStack
	/// and spill over.
	/// </summary>
	itemSlot addItem(item it, int count){//dodaj przedmiot, dodaje bronia jak jest brona a jak nie to dodaje przedmiot
		itemSlot r = null;
		if (it.GetType () == typeof(weapon)) {
			for (int i = 0; i < 6; i++) {
				for (int j = 0; j < 3; j++) {
					// Once everything is placed the rest of the loop is skipped; any overflow left
					// when slots run out is dropped.
					if (count <= 0)
						continue;
					int x = slotOrder [j * 6 + i];
					int q = x % 3;
					x /= 3;
					if (x == 5 && q == 2)
						continue;
					if (slots [x, q].held == item.nullItem) {
						r = slots [x, q];
						slots [x, q].held = it;
						slots [x, q].count = 1;
						count = 0;
					}
				}
			}
		} else {
			for (int i = 0; i < 6; i++) {
				for (int j = 0; j < 3; j++) {
					if (count <= 0)
						continue;
					int x = slotOrder [j * 6 + i];
					int q = x % 3;
					x /= 3;
					if (x == 5 && q == 2)
						continue;
					if (slots [x, q].held == item.nullItem || slots [x, q].held.id == it.id) {
						r = slots [x, q];
						// The same item object is shared by every stack it lands in.
						slots [x, q].held = it;
						slots [x, q].count += count;
						if (slots [x, q].count > slots [x, q].held.maxStack) {
							r = slots [x, q];
							count = slots [x, q].count - slots [x, q].held.maxStack;
							slots [x, q].count = slots [x, q].held.maxStack;
						} else
							count = 0;
					}
				}
			}
		}
		return r;//zwraca czasami, jeżeli coś wchodzi daje info co, jeśli nie daje w ręke broń
	}
}
