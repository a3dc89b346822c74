// Stands in for Unity's physics, kept plain: a collider's shape is the world box around its mesh;
// rays hit boxes, and boxes that start to overlap are contacts. Rigidbodies move nothing.
using System.Collections.Generic;

namespace UnityEngine;

public class Collider : Component {
	public bool enabled = true;
}

public class MeshCollider : Collider {
	public Mesh mesh;
}

public class Rigidbody : Component {
	public bool useGravity = true;
}

public struct ContactPoint {
	public Vector3 point, normal;
	public Collider thisCollider, otherCollider;
}

public class Collision {
	public GameObject gameObject;
	public ContactPoint[] contacts;
}

public struct RaycastHit {
	public Collider collider;
	public Vector3 point, normal;
}

public static class Physics {
	// The nearest box on the ray within distance, leaving out boxes that hold the origin.
	public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) {
		hitInfo = new RaycastHit();
		Vector3 d = direction.normalized;
		foreach (MeshCollider c in Colliders(World.current)) {
			Bounds box = Box(c);
			float near = 0, far = distance;
			int axis = -1;
			for (int a = 0; a < 3; a++) {
				if (d[a] == 0) {
					if (origin[a] < box.min[a] || origin[a] > box.max[a]) { far = -1; }
					continue;
				}
				float t1 = (box.min[a] - origin[a]) / d[a], t2 = (box.max[a] - origin[a]) / d[a];
				if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
				if (t1 > near) { near = t1; axis = a; }
				if (t2 < far) { far = t2; }
			}
			if (near > far || box.Contains(origin) || axis < 0) { continue; }
			distance = near;
			hitInfo.collider = c;
			hitInfo.point = origin + d * near;
			hitInfo.normal = new Vector3(axis == 0 ? -d.x : 0, axis == 1 ? -d.y : 0, axis == 2 ? -d.z : 0).normalized;
		}
		return hitInfo.collider != null;
	}

	// Each frame: two colliders of different bodies, at least one with a body, whose boxes overlap now
	// and did not in the last frame; each side hears of it on its body's object, else the collider's.
	internal static void Contacts(World world) {
		List<MeshCollider> all = Colliders(world);
		Rigidbody[] bodies = all.ConvertAll(Body).ToArray();
		Bounds[] boxes = all.ConvertAll(Box).ToArray();
		HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		for (int i = 0; i < all.Count; i++) {
			for (int j = i + 1; j < all.Count; j++) {
				MeshCollider a = all[i], b = all[j];
				Rigidbody ra = bodies[i], rb = bodies[j];
				Bounds boxA = boxes[i], boxB = boxes[j];
				if ((ra == null && rb == null) || ra == rb || !boxA.Intersects(boxB)) { continue; }
				touching.Add((a, b));
				if (world.m_Touching.Contains((a, b))) { continue; }
				Vector3 point = (Vector3.Max(boxA.min, boxB.min) + Vector3.Min(boxA.max, boxB.max)) * 0.5f;
				Vector3 normal = (boxA.center - boxB.center).normalized;
				Touch(a, ra, b, rb, point, normal);
				Touch(b, rb, a, ra, point, -normal);
			}
		}
		world.m_Touching = touching;
	}

	static void Touch(Collider self, Rigidbody body, Collider other, Rigidbody otherBody, Vector3 point, Vector3 normal) {
		Collision col = new Collision {
			gameObject = otherBody ? otherBody.gameObject : other.gameObject,
			contacts = new[] { new ContactPoint { point = point, normal = normal, thisCollider = self, otherCollider = other } }
		};
		(body ? body.gameObject : self.gameObject).SendMessage("OnCollisionEnter", col, SendMessageOptions.DontRequireReceiver);
	}

	static Rigidbody Body(Collider c) {
		for (Transform t = c.transform; t != null; t = t.parent) {
			Rigidbody body = t.gameObject.GetComponent<Rigidbody>();
			if (body) { return body; }
		}
		return null;
	}

	static List<MeshCollider> Colliders(World world) {
		List<MeshCollider> all = new List<MeshCollider>();
		foreach (GameObject go in world.objects) { all.AddRange(System.Array.FindAll(go.GetComponents<MeshCollider>(), c => c.mesh != null && c.enabled)); }
		return all;
	}

	static Bounds Box(MeshCollider c) {
		Matrix4x4 toWorld = c.transform.localToWorldMatrix;
		Bounds local = c.mesh.bounds, box = new Bounds(toWorld.MultiplyPoint3x4(local.center), Vector3.zero);
		for (int i = 0; i < 8; i++) { box.Encapsulate(toWorld.MultiplyPoint3x4(local.center + Vector3.Scale(local.extents, Mesh.Corner(i)))); }
		return box;
	}
}
