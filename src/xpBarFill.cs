using UnityEngine;
using UnityEngine.UI;

public class xpBarFill : MonoBehaviour {
	public Text text;
	characterWalking player;
	
	private int fps; //These variables hold the fps of the last second.
	private int f;
	private float time; //Another private variable for keeping the time.
	
	void Start () {
		player = globalVariables.player;
	}
	
	// Update is called once per frame
	void Update () {
		// Counts frames per second; subtracting 1 rather than zeroing keeps the leftover time.
		time += Time.deltaTime;//The following code counts how many frames there were in the last second, and puts them in variables.
		f++;
		if (time >1 ){
			fps = f;
			time--;
			f = 0;
		}

		// The fill moves at most 0.05 per frame toward the XP ratio, so it animates instead of
		// jumping.
		GetComponent<Image>().fillAmount = Mathf.Clamp((float)player.statistics.XP / (float)player.statistics.XP2LvlUp, GetComponent<Image>().fillAmount - 0.05f , GetComponent<Image>().fillAmount + 0.05f);
		text.text = "Level " + player.baseStatistics.level + ", " + player.statistics.XP + "/" + player.statistics.XP2LvlUp + "XP   " + fps + "FPS";
	}
}
