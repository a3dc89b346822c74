using UnityEngine;

/// <summary>
/// Marks a block of a ship; its type is set in the block's prefab.
/// </summary>
public class AttachableBlock : MonoBehaviour {

	public BlockTypes m_BlockType;

	public BlockTypes GetBlockTypeEnum() {
		return m_BlockType;
	}
}
