using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Resizes the rect each frame to the text's preferred width and height.
/// </summary>
public class fitSizeToText : MonoBehaviour {
	RectTransform rt;
	public Text txt;
	// Use this for initialization
	void Start () {
		rt = gameObject.GetComponent<RectTransform> ();
	}
	
	// Update is called once per frame
	void Update () {
		rt.sizeDelta = new Vector2 (txt.preferredWidth, txt.preferredHeight);
	}
}
