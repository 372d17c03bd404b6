/*
 * Draws a weapon in the UI from four child images: material, shade, aura and overlay, whose
 * sprites load from Resources by the weapon's name plus a suffix. Display redraws for null, a
 * different weapon or forceRedraw, and null hides every part. The material image takes the
 * material colour and the overlay is tinted orange.
 */
using UnityEngine;
using UnityEngine.UI;

public class weaponDisplayer : MonoBehaviour {
	GameObject material;
	GameObject overlay;
	GameObject shade;
	GameObject aura;
	weapon displayed;

	// Use this for initialization
	void Start () {
		material = transform.Find("material").gameObject;
		shade = transform.Find("shade").gameObject;
		aura = transform.Find("aura").gameObject;
		overlay = transform.Find("overlay").gameObject;
	}

	public void Display(weapon w, bool forceRedraw){
		if(w == null || displayed != w || forceRedraw){
			material.SetActive(w != null);
			shade.SetActive(w != null);
			aura.SetActive (w != null);
			overlay.SetActive(w != null);
			if(w != null){
				material.GetComponent<Image>().color = w.material.color;
				overlay.GetComponent<Image>().color = new Color(1, 0.7f, 0);
				material.GetComponent<Image> ().sprite = Resources.Load<Sprite> (itemHandler.names1 [w.id] + "_material");
				shade.GetComponent<Image> ().sprite = Resources.Load<Sprite> (itemHandler.names1 [w.id] + "_shade");
				aura.GetComponent<Image> ().sprite = Resources.Load<Sprite> (itemHandler.names1 [w.id] + "_aura");
				overlay.GetComponent<Image> ().sprite = Resources.Load<Sprite> (itemHandler.names1 [w.id] + "_overlay");
				// The aura, switched on above, is hidden again without an enchant; otherwise its
				// gradientPulse gets the enchant's colour and tick counts.
				if(w.enchant == null){
					aura.SetActive(false);
				}
				else{
					gradientPulse g = aura.GetComponent<gradientPulse>();
					g.color = w.enchant.g;
					g.gtck = w.enchant.gradientTicks;
					g.tck = w.enchant.blinkTicks;
				}
			}
		}
		displayed = w;
	}
}
