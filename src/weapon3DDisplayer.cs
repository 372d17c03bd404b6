/*
 * Shows a weapon as two 3D meshes loaded from Resources by the weapon's name: an overlay tinted
 * orange and a material part tinted with the material colour. Display does nothing when the same
 * weapon is passed again, and null hides both parts. The material part's gradientPulse3D stays
 * static without an enchant; otherwise it takes the enchant's colour and tick counts. Start must
 * run first to find the children.
 */
using UnityEngine;

public class weapon3DDisplayer : MonoBehaviour {
	weapon dis;
	GameObject mat;
	GameObject over;

	public void Start () {
		over = transform.Find("overlay").gameObject;
		mat = transform.Find("material").gameObject;
	}

	public void Display(weapon w){
		// Null always passes this test, so hiding runs even if both parts are already hidden.
		if(dis != w || w == null){
			if(w == null){
				over.SetActive(false);
				mat.SetActive(false);

			}
			else{
				over.SetActive (true);
				mat.SetActive (true);
				over.GetComponent<MeshFilter>().sharedMesh = Resources.Load<Mesh>(itemHandler.names1[w.id] + "_overlay_3d");
				mat.GetComponent<MeshFilter>().sharedMesh = Resources.Load<Mesh>(itemHandler.names1[w.id] + "_material_3d");
				// New material instances keep the colour change off the shared
				// globalVariables.mat; the ones they replace are destroyed.
				Destroy(over.GetComponent<MeshRenderer>().material);
				over.GetComponent<MeshRenderer>().material = new Material(globalVariables.mat);
				over.GetComponent<MeshRenderer>().material.SetColor("_Color", new Color(1, 0.7f, 0));
				Destroy(mat.GetComponent<MeshRenderer>().material);
				mat.GetComponent<MeshRenderer>().material = new Material(globalVariables.mat);
				mat.GetComponent<MeshRenderer>().material.SetColor("_Color", w.material.color);
				if(w.enchant == null){
					gradientPulse3D g = mat.GetComponent<gradientPulse3D>();
					g.Static = true;
					g.bckColor = w.material.color;
				}
				else{
					gradientPulse3D g = mat.GetComponent<gradientPulse3D>();
					g.Static = false;
					g.bckColor = w.material.color;
					g.color = w.enchant.g;
					g.gtck = w.enchant.gradientTicks;
					g.tck = w.enchant.blinkTicks;
				}
			}
			dis = w;
		}
	}
}
