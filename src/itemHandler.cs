/*
 * Start copies the inspector arrays into statics, so item constructors can read names and prices
 * by id.
 */
using UnityEngine;

public class itemHandler : MonoBehaviour {
	public Sprite[] sprites;
	public string[] names;
	public bool[] isWeapon;
	public float[] prices;
	public static Sprite[] sprites1;//building sucks
	public static string[] names1;
	public static bool[] isWeapon1;
	public static float[] prices1;
	void Start () {
		sprites1 = sprites;
		names1 = names;
		isWeapon1 = isWeapon;
		prices1 = prices;
	}
}
