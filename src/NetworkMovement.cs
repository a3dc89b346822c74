using UnityEngine;

/// <summary>
/// Moves a remote ship toward the position its NetworkSyncPosition last read, and turns it to that rotation;
/// until a state comes it stays put.
/// </summary>
public class NetworkMovement : MonoBehaviour {

	public float m_Smoothing = 10f;
	NetworkSyncPosition C_Sync;

	void Start() {
		C_Sync = GetComponent<NetworkSyncPosition>();
	}

	void Update() {
		if (C_Sync.m_Received) {
			transform.position = Vector3.Lerp(transform.position, C_Sync.m_Position, m_Smoothing * Time.deltaTime);
			transform.rotation = C_Sync.m_Rotation;
		}
	}
}
