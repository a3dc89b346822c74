using UnityEngine;

public class Asteroid : MonoBehaviour {

	VitalsModule    m_Vitals;
    Vector3         m_Rotation;

	// Use this for initialization
	void Start () {
        m_Vitals   = this.gameObject.GetComponent<VitalsModule>();
        // A random spin, applied each frame in Update.
        m_Rotation = new Vector3(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f));
	}
	
	// Update is called once per frame
	void Update () {
        transform.Rotate(m_Rotation);
    }

    void OnDamageDealt(float Dmg) {
        // Destroyed and exploded once health is zero or below after any hit.
        if(m_Vitals.m_Health <= 0) {
            Instantiate(Resources.Load("Particles/ShockwaveExplosion"), transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
    }

}
