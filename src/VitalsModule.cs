/*
 * Tracks health; ApplyDamage subtracts damage, then sends OnDamageDealt to the object's scripts.
 */
using UnityEngine;

public class VitalsModule : MonoBehaviour {

    public string   m_ObjectName = string.Empty;
    public float    m_Health     = 100f;

    public void ApplyDamage(float Dmg) {
        m_Health    -= Dmg;
        this.gameObject.SendMessage("OnDamageDealt", Dmg);
    }
}
