/*
 * Moves a minimap image. On entering a new 128-tile chunk it reloads a 3 by 3 grid of terrain maps
 * around the player. Each frame it offsets the rect so the player's spot lands at the parent's
 * centre, scaled by the chosen zoom.
 */
using UnityEngine;
using UnityEngine.UI;

public class setPos : MonoBehaviour {
	RectTransform rt;
	public RawImage[] im;
	characterWalking player;
	int chosen = 1;
	public float[] zoom;
	int chunkX, chunkZ;
	// Use this for initialization
	void Start () {
		// Forces a map load on the first unpaused frame.
		chunkX = chunkZ = 1000000;
		rt = gameObject.GetComponent<RectTransform>();
		player=GameObject.Find("me").GetComponent<characterWalking>();
	}
	
	// Update is called once per frame
	void Update () {
		if(!globalVariables.paused)
		{
			// Floor division, since C# integer division truncates toward zero. For x = -5, -5/128
			// is 0 with remainder -5, so ax becomes -1.
			int ax = player.characterX/128, az = player.characterZ/128;
			if(player.characterX%128<0)
				ax--;
			if(player.characterZ%128<0)
				az--;
			if(ax != chunkX || az != chunkZ)
			{
				chunkX = ax;
				chunkZ = az;
				
				for(int i=0 ; i<3 ; i++)
				{
					for(int j=0 ; j<3 ; j++)
					{
						if(im[i*3+j])
						{
							im[i*3+j].texture = new Texture2D(128, 128);
							Destroy(im[i*3+j].texture);
							im[i*3+j].texture = terrainMaker.getMap(player.characterX+i*128-128, player.characterZ+j*128-128);
						}
					}
				}
			}
		}
		
		float sx = transform.parent.GetComponent<RectTransform>().rect.width, smin = sx/zoom[chosen];
		Vector2 x = new Vector2((128+norm(player.characterX%128))/384f * smin, (128+norm(player.characterZ%128))/384f * smin);
	
		rt.offsetMin = new Vector2(0, 0) - (x - new Vector2(sx/2, sx/2));
		rt.offsetMax = new Vector2(smin, smin) - new Vector2(sx, sx) - x + new Vector2(sx/2, sx/2);
	}
	
	int norm(int a)
	{
		if(a<0)
			return a+128;
		
		return a;
	}
	
	public void change()
	{
		// Cycles through the zoom levels, wrapping back to 0.
		chosen = (chosen+1)%zoom.Length;
	}
}
