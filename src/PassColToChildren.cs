/*
 * Re-sends each collision as OnCollisionEnter to the object owning the first contact's collider.
 */
using UnityEngine;

public class PassColToChildren : MonoBehaviour {

    void OnCollisionEnter(Collision col) {
        col.contacts[0].thisCollider.gameObject.SendMessage("OnCollisionEnter", col);
    }
}
