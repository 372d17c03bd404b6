/*
 * Runs one conversation on a Text element. startTalk shows the start node. mainClick either
 * follows a marker link or switches to choosing, the arrows cycle the options, and a second
 * mainClick follows the chosen option's id. An id with no entry in the dialogs map calls end,
 * which sends endTalk through the player's isTalking reference, calls the player's endTalk and
 * hides the dialog UI.
 */
using UnityEngine;
using UnityEngine.UI;

public class dialogHandler : MonoBehaviour {
	Text t;
	int optionNumber, dialogState, optionMaxNumber = 10;
	dialogable talking;
	characterWalking me;
	bool isChoosing;
	// Use this for initialization
	void Start () {
		t = GetComponent<Text> ();
		me = GameObject.Find ("me").GetComponent<characterWalking>();
	}
	public void startTalk(dialogable d){
		Debug.Log ("allel");
		talking = d;
		isChoosing = false;
		dialogState = talking.startId;
		t = GetComponent<Text> ();
		t.text = talking.dialogs [dialogState].text;
	}
	public void leftArrow(){
		if (isChoosing) {
			optionNumber--;
			if (optionNumber < 0)
				optionNumber += optionMaxNumber;
			t.text = talking.dialogs [dialogState].next [optionNumber].text;
		}
	}
	public void rightArrow(){
		if (isChoosing) {
			optionNumber++;
			if (optionNumber >= optionMaxNumber)
				optionNumber -= optionMaxNumber;
			t.text = talking.dialogs [dialogState].next [optionNumber].text;
		}
	}
	public void mainClick(){
		if (isChoosing) {
			isChoosing = false;
			dialogState = talking.dialogs [dialogState].next [optionNumber].id;
			if (talking.dialogs.ContainsKey(dialogState))
				t.text = talking.dialogs [dialogState].text;
			else
				end ();
		} else {
			if (talking.dialogs [dialogState].next [0].text == "@#$") {//@#$ oznacza przejście do kolejnej fazy rozmowy
				dialogState = talking.dialogs [dialogState].next[0].id;
				if (talking.dialogs.ContainsKey(dialogState))
					t.text = talking.dialogs [dialogState].text;
				else
					end ();
			} else {
				isChoosing = true;
				// The option count is reset for each node, so the arrows wrap within the current
				// node's options only.
				optionMaxNumber = talking.dialogs [dialogState].next.Count;
				optionNumber = 0;
				t.text = talking.dialogs [dialogState].next [optionNumber].text;
			}
		}
	}
	public void end(){
		me.isTalking.SendMessage("endTalk");
		me.endTalk ();
		characterWalking.dialogUI.SetActive (false);

	}
}
