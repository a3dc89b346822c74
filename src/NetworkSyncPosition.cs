using UnityEngine;

/// <summary>
/// Observed by a ship's PhotonView: the owner writes its position and rotation, a copy stores what it reads.
/// </summary>
public class NetworkSyncPosition : MonoBehaviour {

	public Vector3    m_Position;
	public Quaternion m_Rotation;
	public bool       m_Received;

	void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info) {
		if (stream.isWriting) {
			stream.SendNext(transform.position);
			stream.SendNext(transform.rotation);
		} else {
			m_Position = (Vector3)stream.ReceiveNext();
			m_Rotation = (Quaternion)stream.ReceiveNext();
			m_Received = true;
		}
	}
}
