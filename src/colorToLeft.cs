/*
 * Each physics tick, tints the Image with its gradient at now/ticks while now counts down to zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class colorToLeft : MonoBehaviour {
	Image ti;
	public Gradient g;
	public float now;
	public float ticks = 20;//będe przedłużał zatem liczę od tąd
	void Start () {
		ti = GetComponent<Image>();
	}
	void FixedUpdate () {
		ti.color = g.Evaluate (now / ticks);
		if (now > 0)
			now--;
	}
}
