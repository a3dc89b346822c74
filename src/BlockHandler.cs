using UnityEngine;

/// <summary>
/// Hands out the prefab of each block type.
/// </summary>
public class BlockHandler {

	public static readonly BlockHandler Instance = new BlockHandler();

	public GameObject GetBlockGO(BlockTypes type) {
		return Resources.Load("Blocks/" + type, typeof(GameObject)) as GameObject;
	}
}
