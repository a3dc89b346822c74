// Stands in for the outside space-scene camera script SU_CameraFollow: keeps the camera behind and above
// its target, looking at it.
using UnityEngine;

public class SU_CameraFollow : MonoBehaviour {
	public Transform target;
	public float distance = 10f, height = 3f;

	void LateUpdate() {
		if (!target) { return; }
		transform.position = target.position - target.forward * distance + target.up * height;
		transform.LookAt(target.position);
	}
}
