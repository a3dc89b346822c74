// Stands in for Unity's rendering, which here holds values and draws nothing: meshes, materials,
// renderers, the camera's projection, lights, sound, particles, and the GUI, which records what it draws.
using System.Collections.Generic;

namespace UnityEngine;

public class Texture : Object { }

public class Texture2D : Texture {
	/// <summary>
	/// This stub's Texture2D keeps no size: width and height are ignored, where Unity's Texture2D
	/// is created with that size and reports it.
	/// </summary>
	public Texture2D(int width, int height) { }
}

public class Material : Object {
	Dictionary<string, float> m_Floats = new Dictionary<string, float>();
	Dictionary<string, Vector2> m_Offsets = new Dictionary<string, Vector2>();
	public Color color = Color.white;
	public void SetFloat(string propertyName, float value) { m_Floats[propertyName] = value; }
	public float GetFloat(string propertyName) { return m_Floats.GetValueOrDefault(propertyName); }
	public void SetTextureOffset(string propertyName, Vector2 offset) { m_Offsets[propertyName] = offset; }
	public Vector2 GetTextureOffset(string propertyName) { return m_Offsets.GetValueOrDefault(propertyName); }
}

public class Mesh : Object {
	Vector3[] m_Vertices = new Vector3[0];
	public Bounds bounds;
	public Vector3[] vertices {
		get { return m_Vertices; }
		set {
			m_Vertices = value;
			bounds = new Bounds(value.Length > 0 ? value[0] : Vector3.zero, Vector3.zero);
			foreach (Vector3 v in value) { bounds.Encapsulate(v); }
		}
	}
	/// <summary>
	/// Only vertex positions are combined here, with the bounds worked out again from them; Unity's
	/// CombineMeshes also joins triangles and other mesh data.
	/// </summary>
	public void CombineMeshes(CombineInstance[] combine) {
		List<Vector3> all = new List<Vector3>();
		foreach (CombineInstance ci in combine) {
			foreach (Vector3 v in ci.mesh.vertices) { all.Add(ci.transform.MultiplyPoint3x4(v)); }
		}
		vertices = all.ToArray();
	}
	// Placeholder art: a unit cube, its corners at +-0.5.
	internal static Mesh Cube() {
		Vector3[] corners = new Vector3[8];
		for (int i = 0; i < 8; i++) { corners[i] = Corner(i) * 0.5f; }
		return new Mesh { vertices = corners };
	}
	internal static Vector3 Corner(int i) { return new Vector3((i & 1) * 2 - 1, (i & 2) - 1, (i & 4) / 2 - 1); }
}

public struct CombineInstance {
	public Mesh mesh;
	public Matrix4x4 transform;
}

public class MeshFilter : Component {
	public Mesh mesh;
	public Mesh sharedMesh { get { return mesh; } set { mesh = value; } }
}

public class Renderer : Component {
	public bool enabled = true;
	Material m_Material;
	public Material material { get { return m_Material ?? (m_Material = new Material()); } set { m_Material = value; } }
	public Material[] materials { get { return new[] { material }; } }
	public Material sharedMaterial { get { return m_Material; } }
}

public class MeshRenderer : Renderer { }

// A pinhole of 60 degrees on an 800 x 600 screen; screen points are pixels from the bottom left.
public class Camera : Behaviour {
	const float Focal = 300 / 0.57735027f;
	public static Camera main {
		get {
			foreach (GameObject go in World.current.objects) {
				Camera cam = go.GetComponent<Camera>();
				if (go.tag == "MainCamera" && cam != null && cam.enabled) { return cam; }
			}
			return null;
		}
	}
	public Vector3 WorldToScreenPoint(Vector3 position) {
		Vector3 p = transform.worldToLocalMatrix.MultiplyPoint3x4(position);
		return new Vector3(400 + p.x * Focal / p.z, 300 + p.y * Focal / p.z, p.z);
	}
	public Ray ScreenPointToRay(Vector3 position) {
		return new Ray(transform.position, transform.rotation * new Vector3((position.x - 400) / Focal, (position.y - 300) / Focal, 1));
	}
}

public class Light : Behaviour { }

public class AudioSource : Behaviour {
	public bool isPlaying;
	/// <summary>
	/// Play and Stop here only set isPlaying, and no sound is played; in Unity, isPlaying is
	/// read-only and reports the real playback.
	/// </summary>
	public void Play() { isPlaying = true; }
	public void Stop() { isPlaying = false; }
}

public class ParticleEmitter : Component {
	public bool emit;
}

public enum ScaleMode { StretchToFill }

public static class GUI {
	public static Color color = Color.white, contentColor = Color.white;
	public static Matrix4x4 matrix = Matrix4x4.identity;
	public static void DrawTexture(Rect position, Texture image) { DrawTexture(position, image, ScaleMode.StretchToFill); }
	/// <summary>
	/// scaleMode is ignored, and nothing is drawn: the call is only recorded in the current world's
	/// drawn list, with the GUI colour and matrix of that moment.
	/// </summary>
	public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) {
		World.current.drawn.Add(new Drawn { rect = position, texture = image, color = color, matrix = matrix });
	}
}

public static class GUIUtility {
	public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint) { AroundPivot(pivotPoint, Quaternion.identity, new Vector3(scale.x, scale.y, 1)); }
	public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { AroundPivot(pivotPoint, Quaternion.Euler(0, 0, angle), Vector3.one); }
	static void AroundPivot(Vector3 pivot, Quaternion rotation, Vector3 scale) {
		GUI.matrix = Matrix4x4.TRS(pivot, rotation, scale) * Matrix4x4.TRS(-pivot, Quaternion.identity, Vector3.one) * GUI.matrix;
	}
}
