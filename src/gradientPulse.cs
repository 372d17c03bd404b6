using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pulses an Image: n bounces between 0 and tck for brightness, gn between 0 and gtck for gradient
/// position.
/// </summary>
public class gradientPulse : MonoBehaviour {
	int n = 0, gn = 0, k = 1, gk = 1;//k i gk znaczą 1 lub -1 do rosnięcia 2 do malenia i maksimą odpowiednio
	//n i gn to "czas" w animacji gradientu
	public int tck;//miksimum animacji pulsowania
	public int gtck;//miksimum animacji gradientu
	public Gradient color;
	public bool Static;//nigdy bez powodu nie robiłem globalnej zmiennej
	Image im;
	public Color bckColor = Color.black;//kolor tła
	// Use this for initialization
	void Start () {
		im = GetComponent<Image> ();
	}
	
	void FixedUpdate () {
		if (Static) {//albo nie
			im.color = bckColor;
			return;
		}
		n += k;//tyk
		gn += gk;
		// Each counter reverses at its end, so with tck 20 n runs 1 up to 20 and back down to 0.
		if (n == 0)//7
			k = 1;
		if (n == tck)//7
			k = -1;
		if (gn == 0)//7
			gk = 1;
		if (gn == gtck)//7
			gk = -1;
		//zwiększ ustaw kolor
		im.color = color.Evaluate((float)gn / (float)gtck) * ((float)n / (float)tck) + bckColor;
	}
}
