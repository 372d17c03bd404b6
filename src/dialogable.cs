/*
 * Start builds a fixed conversation graph keyed by node id, and startId names its first node.
 */
using UnityEngine;
using System.Collections.Generic;

public class dialogable : MonoBehaviour {
	public Dictionary<int, dialog> dialogs;
	public int startId;
	void Start () {
		dialogs = new Dictionary<int, dialog>();
		dialogs.Add (0, new dialog ("Merchant: Slema!", new int[]{1,2}, new string[]{"Bez odpowiedzi.", "No slema"}));//dialog to klasa
		// Id -1 has no entry, so following it ends the talk; the second reply of node 0 leads
		// through nodes 2 and 3 to that end.
		dialogs.Add (1, new dialog ("Merchant: :c", new int[]{-1}, new string[]{"@#$"}));
		dialogs.Add (2, new dialog ("Merchant: :D", new int[]{3}, new string[]{"@#$"}));
		dialogs.Add (3, new dialog ("Merchant: Jestes fajny", new int[]{-1}, new string[]{"@#$"}));

	}
	
	void Update () {
	
	}
}
