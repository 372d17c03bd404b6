using UnityEngine;

/// <summary>
/// Holds paired object and material arrays set in the inspector.
/// </summary>
public class wearHandler : MonoBehaviour {
	public GameObject[] objs;
	public Material[] mats;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
