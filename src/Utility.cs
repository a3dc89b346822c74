/*
 * Gives the per-axis scale that turns the current size into the target size, in proportion: a size
 * of 2 at scale 1, with a target of 6, gives scale 3.
 */
using UnityEngine;

public class Utility : MonoBehaviour {
	
	public static Vector3 ScaleToLength(Vector3 TargetSize, Vector3 CurrentSize, Vector3 CurrentScale) {
        return new Vector3(Scale(CurrentSize.x, TargetSize.x, CurrentScale.x), Scale(CurrentSize.y, TargetSize.y, CurrentScale.y), Scale(CurrentSize.z, TargetSize.z, CurrentScale.z));
	}
	private static float Scale(float CurSize, float TargetSize, float CurScale){
		return (TargetSize * CurScale ) / CurSize;
	}
}
