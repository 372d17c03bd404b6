using UnityEngine;

/// <summary>
/// Records where a placed object sits in the grid and which chunk stores it.
/// </summary>
public class objectInfo : MonoBehaviour {
	public int h, x, y; //height, x position and z position
	public chunk c; //entity occupying chunk
}
