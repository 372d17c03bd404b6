/*
 * A frost enchantment whose gradient goes from white at 0 to blue at 1; inflict passes its level
 * to the target's addEffect with id 2.
 */
using UnityEngine;

public class iceAura : magicalAura{
	public iceAura(int level){
		name = "frost";
		blinkTicks = 50;
		gradientTicks = 11;
		g = new Gradient ();
		GradientColorKey[] c = new GradientColorKey[2];
		c [0] = new GradientColorKey (Color.blue, 1);
		c [1] = new GradientColorKey (Color.white, 0);
		g.SetKeys (c, g.alphaKeys);
		strength = level;
	}
	public override void inflict(GameObject g){
		g.GetComponent<characterWalking> ().addEffect (2, 100, strength);
	}
}
