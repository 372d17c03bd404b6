/*
 * Each frame sets the list height to 0.4 of the parent's height for each count in
 * currentQuestActiveObjectiveCount, keeping the width.
 */
using UnityEngine;

public class objectiveListScaler : MonoBehaviour {
	void Update () {
		GetComponent<RectTransform>().sizeDelta = new Vector2(GetComponent<RectTransform>().sizeDelta.x, questHandler.currentQuestActiveObjectiveCount*transform.parent.GetComponent<RectTransform>().rect.height*0.4f);
	}
}
