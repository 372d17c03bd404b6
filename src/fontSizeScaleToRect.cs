using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sets font size to the rect height times scale, e.g. 40 high at 0.8 gives 32.
/// </summary>
public class fontSizeScaleToRect : MonoBehaviour {
	public static float bullshit;
	public float scale; //skala dopasowana tak że napis jest trochę za niski
	public RectTransform rect;
	void Start(){
		// With no rect assigned, the quest name's rect is used.
		if (rect == null)
			rect = questHandler.questName.GetComponent<RectTransform> ();
	}
	void Update () {
		GetComponent<Text> ().fontSize = (int)(rect.rect.height  * scale);
	
	}
}
