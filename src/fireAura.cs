/*
 * A fire aura whose strength is the given level. inflict calls addEffect(3, 250, strength) on the
 * target's characterWalking, and its colours blend from yellow at 0 to red at 1.
 */
using UnityEngine;

public class fireAura : magicalAura
{
	public fireAura(int level)
	{
		name = "flames";
		
		blinkTicks = 40;
		gradientTicks = 11;
		
		g = new Gradient();
		
		GradientColorKey[] colors = new GradientColorKey[2];
		colors[0] = new GradientColorKey(Color.red, 1.0f);
		colors[1] = new GradientColorKey(Color.yellow, 0.0f);
		
		g.SetKeys(colors, g.alphaKeys);
		
		strength = level;
	}
	
	public override void inflict(GameObject g)
	{
		g.GetComponent<characterWalking>().addEffect(3, 250, strength);
	}
}
