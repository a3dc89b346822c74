using UnityEngine;

/// <summary>
/// Holds shield health and power values that nothing here reads yet.
/// </summary>
public class UtilityShieldVitals : MonoBehaviour {

    float m_PowerConsumption;
    float m_Health             = 100f;

    // Use this for initialization
    void Start() {
	
	}
	
	
}
