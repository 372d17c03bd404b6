using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pads the layout group by one sixty-sixth of its width on every side, e.g. 660 wide gives 10.
/// </summary>
public class eqHandler : MonoBehaviour {
	VerticalLayoutGroup g;
	RectTransform r;
	// Use this for initialization
	void Start () {
		g = GetComponent<VerticalLayoutGroup> ();
		r = GetComponent<RectTransform> ();
	}
	
	// Update is called once per frame
	void Update () {
		g.padding.left = (int)(r.sizeDelta.x / 66);
		g.padding.right = (int)(r.sizeDelta.x / 66);//magiczne liczby
		g.padding.top = (int)(r.sizeDelta.x / 66);
		g.padding.bottom = (int)(r.sizeDelta.x / 66);
	}
}
