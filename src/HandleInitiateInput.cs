using UnityEngine;

/// <summary>
/// Local ship's keys: Alpha1 plus a control group's value starts that group's blocks when pressed and
/// halts them when released.
/// </summary>
public class HandleInitiateInput : MonoBehaviour {

	void Update() {
		foreach (ControlGroups group in System.Enum.GetValues(typeof(ControlGroups))) {
			if (Input.GetKeyDown(KeyCode.Alpha1 + (int)group)) {
				BroadcastMessage("Initiate", group, SendMessageOptions.DontRequireReceiver);
			}
			if (Input.GetKeyUp(KeyCode.Alpha1 + (int)group)) {
				BroadcastMessage("Halt", group, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
