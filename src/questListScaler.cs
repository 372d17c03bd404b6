/*
 * Each frame sets the list height to 0.2 of the parent's height for each quest that is not
 * inactive, keeping the width.
 */
using UnityEngine;

public class questListScaler : MonoBehaviour {
	void Update () {
		GetComponent<RectTransform>().sizeDelta = new Vector2(GetComponent<RectTransform>().sizeDelta.x, questHandler.activeQuestCount*transform.parent.GetComponent<RectTransform>().rect.height*0.2f);
	}
}
