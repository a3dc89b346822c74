using UnityEngine;

/// <summary>
/// Turns the ship: Mouse X about its up axis, Mouse Y about its right axis.
/// </summary>
public class MouseMovement : MonoBehaviour {

	public float m_Sensitivity = 2f;

	void Update() {
		transform.Rotate(new Vector3(-Input.GetAxis("Mouse Y"), Input.GetAxis("Mouse X"), 0) * m_Sensitivity);
	}
}
