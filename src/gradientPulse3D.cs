using UnityEngine;

/// <summary>
/// Same pulse as gradientPulse but on the material colour, and it stops while paused.
/// </summary>
public class gradientPulse3D : MonoBehaviour { //to piekne ze albo jeste w jednym albo w drugim albo robie ctrl c ctrl v
	int n = 0, gn = 0, k = 1, gk = 1;
	//k i gk znaczą 1 lub -1 do rosnięcia 2 do malenia i maksimą odpowiednio
	//n i gn to "czas" w animacji gradientu
	public int tck;//miksimum animacji pulsowania
	public int gtck;//miksimum animacji gradientu
	public Gradient color;
	public bool Static;//nigdy bez powodu nie robiłem globalnej zmiennej
	MeshRenderer mr;
	public Color bckColor = Color.black;//kolor tła
	// Use this for initialization
	void Start () {
		mr = GetComponent<MeshRenderer> ();
	}
	
	void FixedUpdate () {
		if (globalVariables.paused)
			return;
		if (Static) {//albo nie
			// Setting material creates a per-renderer material instance.
			mr.material.SetColor ("_Color", bckColor);
			return;
		}
		n += k;//tyk
		gn += gk;
		if (n == 0)//7
			k = 1;
		if (n == tck)//7
			k = -1;
		if (gn == 0)//7
			gk = 1;
		if (gn == gtck)//7
			gk = -1;
		//zwiększ ustaw kolor
		mr.material.SetColor("_Color", bckColor + color.Evaluate((float)gn / (float)gtck) * ((float)n / (float)tck));//działa i tęcze latają i konie i jednorożce
	}
}
