using UnityEngine;

/// <summary>
/// Builds a set of seven clothing pieces as children of this object.
/// </summary>
public class humanoid : MonoBehaviour {
	static wearHandler wh;
	GameObject[] obj;
	int[] nowSet;//prefaby w słotach która strona 
	void SetSlot(int num,int prfab, int mat){//zastepuje jeden z paczki obiektów inym
		if (obj [num] != null)
			Destroy (obj [num]);
		// The prefab index is num, not prfab; prfab is only recorded in nowSet.
		obj [num] = Instantiate(wh.objs[num], transform.position, transform.rotation);
		obj [num].GetComponent<Renderer> ().material = wh.mats [mat];
		obj [num].transform.parent = gameObject.transform;
		nowSet [num] = prfab;
	}
	void Start () {
		wh = GameObject.Find ("wear").GetComponent<wearHandler>();
		nowSet = new int[7];
		obj = new GameObject[7];
		for (int i = 0; i < 7; i++)
			SetSlot (i, i, 0);//na początku po prostu czyszczę skóry i inne ubrania
	}
}
