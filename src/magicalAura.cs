/*
 * Base enchantment data; inflict does nothing here, and subclasses override it.
 */
using UnityEngine;

public class magicalAura{
	public string name;
	public Gradient g;
	public int blinkTicks;
	public int gradientTicks;
	public int strength;
	public virtual void inflict(GameObject g){

	}
}
