using UnityEngine;

/// <summary>
/// The world cell of a ground block; terrainMaker writes it when it loads or reuses the block.
/// </summary>
public class blockInfo : MonoBehaviour {
	public int x, z;
}
