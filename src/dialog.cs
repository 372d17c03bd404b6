/*
 * A dialog node holds its line and its reply options; each option pairs its text with the id of
 * the node it leads to.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class dialogElement{
	public int id;
	public string text;
	public dialogElement(int id1, string s){
		id = id1;
		text = s;
	}
}
public class dialog{
	public string text;
	public List<dialogElement> next;
	public dialog(string txt, int[] ids, string[] txts){
		text = txt;
		next = new List<dialogElement> ();
		for (int i = 0; i < ids.Length; i++)
			next.Add (new dialogElement (ids [i], txts [i]));
	}
}
