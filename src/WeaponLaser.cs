/*
 * Spawns a LaserBullet when the Laser control group fires; Halt and HandleInit do nothing.
 */
using UnityEngine;

public class WeaponLaser : MonoBehaviour, UseableBlocks {

    GameObject m_LaserBullet;

	// Use this for initialization
	void Start () {
        m_LaserBullet = Resources.Load("Objects/LaserBullet", typeof(GameObject)) as GameObject;
	}

    public void Initiate(ControlGroups ID) {

        if (ID == ControlGroups.Laser) {

            // Aims through a point 10 units ahead: it is converted to screen space and back into a
            // camera ray, whose direction the bullet takes. The bullet spawns 2 units ahead.
            Vector3 CenterScreen = Camera.main.WorldToScreenPoint(transform.position + transform.forward * 10);
            GameObject laser = Instantiate(m_LaserBullet, transform.position + transform.forward * 2, transform.rotation) as GameObject;

            laser.GetComponent<LaserBullet>().SetDirection(Camera.main.ScreenPointToRay(CenterScreen).direction);
        }
    }

    public void Halt(ControlGroups ID) {
    }


    public void HandleInit() {
    }

    }
