using UnityEngine;

/// <summary>
/// Flies along its direction at m_Speed; on a hit it deals m_Damage to what it hit and is gone.
/// </summary>
public class LaserBullet : MonoBehaviour {

	public float m_Speed  = 50f;
	public float m_Damage = 10f;
	Vector3 m_Direction;

	public void SetDirection(Vector3 dir) {
		m_Direction = dir.normalized;
	}

	void Update() {
		transform.position += m_Direction * m_Speed * Time.deltaTime;
	}

	void OnCollisionEnter(Collision col) {
		col.gameObject.SendMessage("ApplyDamage", m_Damage);
		Destroy(gameObject);
	}
}
