/*
 * Homing projectile that turns toward m_TargetGO each frame. On collision it sends 25 damage,
 * spawns an explosion and destroys itself.
 */
using UnityEngine;

public class WeaponMissile : MonoBehaviour {

    public GameObject m_TargetGO;
    Transform m_Target;
    GameObject m_Explosion;

	void Start () {
	    // m_TargetGO must be assigned before Start runs.
	    m_Target = m_TargetGO.transform;
	}

    // Update is called once per frame
    void Update() {
        transform.LookAt(m_Target.position);
        // Lerp toward a point 1.5 units ahead with t = 5·dt gives 7.5 units per second. At 60 fps
        // that is 0.125 units per frame.
        transform.position = Vector3.Lerp(transform.position, transform.position + transform.forward * 1.5f, 5 * Time.deltaTime);
    }

    void FixedUpdate() {
    }

    void OnCollisionEnter(Collision col) {
        Debug.Log("Collision Detected: " + name + " hit " + col.gameObject.name);
        col.gameObject.SendMessage("ApplyDamage", 25.0f);
        Instantiate(Resources.Load("Particles/ShockwaveExplosion"), transform.position, Quaternion.identity);

        Destroy(gameObject);
    }
}
