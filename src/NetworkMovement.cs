using UnityEngine;

/// <summary>
/// Moves a remote ship toward the state its NetworkSyncPosition last read; until one comes it stays put.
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
            transform.rotation = Quaternion.Lerp(transform.rotation, C_Sync.m_Rotation, Mathf.Min(1, m_Smoothing * Time.deltaTime));
        }
    }
}
