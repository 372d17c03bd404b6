/*
 * Loads a 4 by 4 block of chunks, with i and j each running from -2 to 1, one chunk per frame and
 * building each fully. The bar fills by chunks loaded over 16. After the 16th chunk it starts the
 * game once, and the value -1 stops any further loading.
 */
using UnityEngine;
using UnityEngine.UI;

public class menuHandler : MonoBehaviour {
	int i=-2, j=-2;
	int chunksLoaded;
	
	public GameObject loadingScreen;
	public Image loading;
	public Text leltext;
	
	void StartGame()
	{
		GameObject.Find("me").GetComponent<characterWalking>().startLoad();
		GameObject.Find("me").GetComponent<spawnMap>().startLoad();
		globalVariables.paused = false;
		loadingScreen.SetActive(false);
	}
	
	void Update()
	{
		loading.fillAmount = chunksLoaded/16.0f;
		if(chunksLoaded == 16)
		{
			StartGame();
			chunksLoaded = -1;
		}
		else if(chunksLoaded  != -1)
		{
			characterWalking.tr.loadChunk(i, j);
			chunk c=terrainMaker.chunks[i*10000+j];
			while(c.built != -1)
			{
				c.build();
			}
			i++;
			if(i==2)
			{
				i=-2;
				j++;
			}
			chunksLoaded++;
		}
	}
}
