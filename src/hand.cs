using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drag and drop cursor: shows the held item, swaps or merges into the hovered slot on release, and
/// shows item descriptions.
/// </summary>
public class hand : MonoBehaviour {
	public itemSlot inHand;//w ręku
	public itemSlot held;
	public itemSlot hover;//kursor
	int showDesc;
	GameObject desc;
	void Start () {
		inHand = new itemSlot (0);
		desc = GameObject.Find ("descText");
	}
	
	void OnDisable(){//jak ręka jest aktywna to nie trzeba wyłączać text bo się nie wyłącza nie wiem chyba to trzeba dać
		if (desc)
			desc.GetComponent<Text> ().text = "";
	}

	void dialog(){
		if (hover != null && hover.held != item.nullItem) {
			// The pivot follows the touch's horizontal share of the screen, so the box opens away
			// from the edge.
			desc.transform.parent.GetComponent<RectTransform> ().pivot = new Vector2 (touchInput.position.x / Screen.width, desc.transform.parent.GetComponent<RectTransform>().pivot.y);
			desc.transform.parent.position = transform.position;
			desc.GetComponent<Text> ().text = hover.held.description ();
			showDesc = 100;
		}
	}

	/// <summary>
	/// The description clears 100 fixed ticks after it was last shown.
	/// </summary>
	void FixedUpdate(){//100 tików żeby opis zniknął, ghosting a raczej jego brak
		if (showDesc > 0) {
			showDesc--;
			if (showDesc == 0) {
				desc.GetComponent<Text> ().text = "";
			}
		}
	}
	void Update () {//jeżeli jest bronia to wyświetli bronia a jak nie to przedmiot, jak w ręku jest coś to ma to już w ręku i ręka po prostu zmienia sprite na odpowiedni dla tego czegoś oraz pogląda na ilość

		// Weapons show their tier in colour and the weapon displayer; other items show their
		// sprite and count.
		if (inHand.held.GetType () == typeof(weapon)) {
			if (((weapon)inHand.held).tier == 0)
				transform.Find ("number").GetComponent<Text> ().text = "";
			if (((weapon)inHand.held).tier > 0)
				transform.Find ("number").GetComponent<Text> ().text = "<color=lime>+" + ((weapon)inHand.held).tier.ToString() + "</color>";
			if (((weapon)inHand.held).tier < 0)
				transform.Find ("number").GetComponent<Text> ().text = "<color=red>" + ((weapon)inHand.held).tier.ToString() + "</color>";
			transform.Find ("item").GetComponent<Image> ().sprite = itemHandler.sprites1 [0];
			transform.Find ("weapon_displayer").GetComponent<weaponDisplayer> ().Display ((weapon)inHand.held, false);
		} else {
			transform.Find ("weapon_displayer").GetComponent<weaponDisplayer> ().Display (null, false);
			transform.Find ("item").GetComponent<Image> ().sprite = itemHandler.sprites1 [inHand.held.id];
			if (inHand.count == 0)
				transform.Find ("number").GetComponent<Text> ().text = "";
			else
				transform.Find ("number").GetComponent<Text> ().text = inHand.count.ToString ();
		}
		transform.position = touchInput.position;
		// On release with something in hand; with no hovered slot it returns to the slot it was
		// taken from.
		if (!touchInput.pressed && inHand.held.id != 0) {
			if (hover == null) {
				hover = held;
			}
			// Different items, or any weapon, swap places with the hovered slot.
			if (hover.held.id != 0 && (hover.held.id != inHand.held.id || inHand.held.GetType() == typeof(weapon))) {//działaj inaczej jeżeli. ..
				//swapnij
				held.held = hover.held;
				hover.held = inHand.held;
				inHand.held = item.nullItem;//swapowanie zamiast easy przepisania, bo jak nie swapuje to duplikuje przedmiot
				held.count = hover.count;
				hover.count = inHand.count;
				inHand.count = 0;
			} else if (hover.count + inHand.count > inHand.held.maxStack) {//jak jest that albo id same albo puste
				held.held = inHand.held;
				hover.held = inHand.held;
				inHand.held = item.nullItem;
				// The limit is the dropped item's, which hover now holds.
				held.count = hover.count + inHand.count - hover.held.maxStack;
				hover.count = hover.held.maxStack;
				inHand.count = 0;
			} else {
				hover.held = inHand.held;
				inHand.held = item.nullItem;
				hover.count += inHand.count;
				inHand.count = 0;
			}
		}
		// hover is reset each frame, so slots must report the hover again every frame.
		hover = null;
	}
}
