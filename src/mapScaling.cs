using UnityEngine;

/// <summary>
/// Holds empty Start and change methods, so it has no effect on the map yet.
/// </summary>
public class mapScaling : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	void change()
	{
	
	}
}
