using UnityEngine;

/// <summary>
/// Placed on the shield object; adds a light for a second at the first contact point of each hit.
/// </summary>
public class UtilityShieldGO : MonoBehaviour {

    // Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnCollisionEnter(Collision col) {
        Debug.Log("Collision Detected: " + this.name);
        // Only the first contact is used.
        ContactPoint contact = col.contacts[0];
        GameObject shieldEffect     = new GameObject("EnergyHit");
        shieldEffect.AddComponent<Light>();
        shieldEffect.transform.position = contact.point;
        // Parented to the shield, so the light moves with it.
        shieldEffect.transform.parent = this.transform;
        Destroy(shieldEffect, 1f);
    }
}
