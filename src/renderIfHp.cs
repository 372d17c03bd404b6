/*
 * Grows or shrinks this object by 0.01 per physics step toward (HP/maxHP*10+1-minHP)/2, kept
 * between 0 and 0.5. It becomes visible once HP passes a level set by minHP.
 */
using UnityEngine;

public class renderIfHp : MonoBehaviour {
	characterWalking player;
	public float minHP;
	void Start () {
		player = GameObject.Find("me").GetComponent<characterWalking>();
	}
	
	void FixedUpdate()
	{
		float scale = Mathf.Clamp((player.statistics.HP/player.statistics.maxHP*10+1-minHP)/2f, 0, 0.5f);
		
		float newScale = transform.localScale.x;
		
		if(scale>newScale)
			newScale+=0.01f;
		if(scale<newScale)
		newScale-=0.01f;
		
		newScale=Mathf.Clamp(newScale, 0, 0.5f);
		
		transform.localScale = Vector3.one*newScale;
	}
}
