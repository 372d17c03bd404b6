/*
 * Grows or shrinks this object by 0.01 per physics step toward (MP/maxMP*10+1-minMP)/2, kept
 * between 0 and 0.5. It becomes visible once MP passes a level set by minMP.
 */
using UnityEngine;

public class renderIfMp : MonoBehaviour {
	characterWalking player;
	public float minMP;
	void Start () {
		player = GameObject.Find("me").GetComponent<characterWalking>();
	}
	
	void FixedUpdate()
	{
		float scale = Mathf.Clamp((player.statistics.MP/player.statistics.maxMP*10+1-minMP)/2f, 0, 0.5f);
		
		float newScale = transform.localScale.x;
		
		if(scale>newScale)
			newScale+=0.01f;
		if(scale<newScale)
			newScale-=0.01f;
		newScale=Mathf.Clamp(newScale, 0, 0.5f);
		
		transform.localScale = Vector3.one*newScale;
	}
}
