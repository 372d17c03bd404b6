using UnityEngine;

public class particleColor : MonoBehaviour {
	ParticleSystem p;
	public Gradient g;
	
	void Start () {
		p = GetComponent<ParticleSystem>();
	}
	
	// Update is called once per frame
	void Update () {
		// t is never read; every frame the start colour is picked from a random point on the
		// gradient.
		float t = Random.Range(0f, 1f);
		p.startColor = g.Evaluate(Random.Range(0f, 1f));
	}
}
