using UnityEngine;
using UnityEngine.UI;

public class setQuestDisplay : MonoBehaviour {

	public setQuestDisplay(){}

	// Update is called once per frame
	void Update () {
		// Caps font size at a tenth of the rect height, e.g. a height of 200 gives 20.
		GetComponent<Text>().resizeTextMaxSize = (int)(GetComponent<RectTransform>().rect.height * 0.1f);
	}
}
