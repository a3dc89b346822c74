/*
 * Beam turret: Initiate for the Turret group starts particles, audio and firing, and Halt stops
 * them. While firing, Update raycasts up to 100 units along the object's up axis at most every 100
 * ms. A hit receives 5 damage and sparks facing out of the surface.
 */
using UnityEngine;

public class WeaponTurret : MonoBehaviour {

    ParticleEmitter m_Emitter;
    AudioSource     m_Audio;
    Timer           m_CD;
    GameObject      m_Explosion;
    bool            m_Firing;

	// Use this for initialization
	void Start () {
        m_Emitter = GetComponentInChildren<ParticleEmitter>();
        m_Audio = GetComponent<AudioSource>();
        m_CD = new Timer(100);
        m_Explosion = Resources.Load("Particles/LaserSparks", typeof(GameObject)) as GameObject;
	}
	
	// Update is called once per frame
	void Update () {
        RaycastHit rayHit;
        // The timer is polled only while firing. A missed ray still uses up that tick.
        if (m_Firing && m_CD.GetUpdate() && Physics.Raycast(transform.position, transform.up, out rayHit, 100)) {
            rayHit.collider.gameObject.SendMessage("ApplyDamage", 5f);
            Instantiate(m_Explosion, rayHit.point, Quaternion.LookRotation(rayHit.normal, Vector3.up));
        }
	}

    public void Initiate(ControlGroups ID) {
		
		if(ID == ControlGroups.Turret) {
            
            m_Emitter.emit = true;
		    m_Audio.Play();
            m_Firing = true;
            
		}
    }

    public void Halt() {
        
        m_Emitter.emit = false;
        m_Audio.Stop();
        m_Firing = false;
    }
}
