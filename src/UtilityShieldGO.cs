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
        // Only the first contact is used; the computed rotation is not applied.
        ContactPoint contact = col.contacts[0];
        Quaternion rot              = Quaternion.FromToRotation(Vector3.up, contact.normal);
        Vector3 pos                 = contact.point;
        GameObject shieldEffect     = new GameObject("EnergyHit");
        Light SecShieldLight        = shieldEffect.AddComponent<Light>();
        shieldEffect.transform.position = pos;
        // Parented to the shield, so the light moves with it.
        shieldEffect.transform.parent = this.transform;
        Destroy(shieldEffect, 1f);
    }
}
