using UnityEngine;

/// <summary>
/// Hands m_Distortion each frame to its renderer's material.
/// </summary>
public class RefractionShader : MonoBehaviour {

	public float m_Distortion;

	void Update() {
		renderer.material.SetFloat("_Distortion", m_Distortion);
	}
}
