using UnityEngine;

/// <summary>
/// On the local player's ship: holds the camera that follows it.
/// </summary>
public class NetworkSpaceshipController : MonoBehaviour {

	public GameObject m_SpaceshipCamera;
}
