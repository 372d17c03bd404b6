using UnityEngine;

public class setRot : MonoBehaviour {
	bool setpos;
	Vector3 pos;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void LateUpdate () {
		// Keeps pointing straight down every frame, after other updates have run.
		transform.rotation = Quaternion.Euler(90, 0, 0);
		if(setpos)
			transform.position = pos;
	}
	
	/// <summary>
	/// From now on it holds the position it had at this call.
	/// </summary>
	void freeze()
	{
		setpos = true;
		pos = transform.position;
	}
}
