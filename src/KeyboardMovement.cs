using UnityEngine;

/// <summary>
/// Moves the ship along its own axes by the Horizontal and Vertical axes.
/// </summary>
public class KeyboardMovement : MonoBehaviour {

	public float m_Speed = 10f;

	void Update() {
		transform.Translate(new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical")) * m_Speed * Time.deltaTime);
	}
}
