// Stands in for the outside space-scene camera script SU_SpaceSceneCamera: the background camera turns
// with the camera it is given.
using UnityEngine;

public class SU_SpaceSceneCamera : MonoBehaviour {
	Camera m_Camera;

	public void SetCamera(Camera cam) { m_Camera = cam; }

	void LateUpdate() {
		if (m_Camera) { transform.rotation = m_Camera.transform.rotation; }
	}
}
