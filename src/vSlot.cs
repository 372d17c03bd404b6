using UnityEngine;

/// <summary>
/// The behaviour of inventory slot gameObjects.
/// </summary>
public class vSlot : MonoBehaviour {
	public RectTransform t;
	public static hand hand1;
	public vInvenory inv;

	// Use this for initialization
	void Start () {
		// hand1 is static, so every slot overwrites it with the same handSlot hand.
		t = GetComponent<RectTransform>();
		hand1 = GameObject.Find("handSlot").GetComponent<hand>();
	}
}
