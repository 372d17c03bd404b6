/*
 * An aura whose strength is the given level. inflict calls addEffect(4, 100, strength) on the
 * target's characterWalking, and its colours blend from white at 0 to magenta at 1.
 */
using UnityEngine;

public class fuckUAura : magicalAura
{
	public fuckUAura(int level)
	{
		name = "being OP";
		
		blinkTicks = 21;
		gradientTicks = 4;
		
		g = new Gradient();
		
		GradientColorKey[] colors = new GradientColorKey[2];
		colors[0] = new GradientColorKey(new Color(1,0,1), 1.0f);
		colors[1] = new GradientColorKey(Color.white, 0.0f);
		
		g.SetKeys(colors, g.alphaKeys);
		
		strength = level;
	}
	
	public override void inflict(GameObject g)
	{
		g.GetComponent<characterWalking>().addEffect(4, 100, strength);
	}
}
