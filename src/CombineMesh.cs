using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Joins the meshes of the child blocks into this object's mesh, in this object's space, and hides the
/// children's renderers so the ship's own renderer is what shows.
/// </summary>
public class CombineMesh : MonoBehaviour {

	public void CreateMesh() {
		List<CombineInstance> combine = new List<CombineInstance>();
		foreach (MeshFilter mf in GetComponentsInChildren<MeshFilter>()) {
			if (mf.gameObject == gameObject || mf.sharedMesh == null) {
				continue;
			}
			CombineInstance ci = new CombineInstance();
			ci.mesh = mf.sharedMesh;
			ci.transform = transform.worldToLocalMatrix * mf.transform.localToWorldMatrix;
			combine.Add(ci);
			mf.renderer.enabled = false;
		}
		Mesh mesh = new Mesh();
		mesh.CombineMeshes(combine.ToArray());
		GetComponent<MeshFilter>().mesh = mesh;
	}
}
