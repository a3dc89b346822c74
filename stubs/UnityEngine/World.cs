// Stands in for the Unity engine's host: worlds that run frames (World, Drawn: only the example and the
// tests use them), and the engine's clock, input, log, resources and random numbers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine;

public class Drawn {
	public Rect rect;
	public Texture texture;
	public Color color;
	public Matrix4x4 matrix;
}

// One player's running game.
public class World {
	static List<World> s_Worlds = new List<World>();
	public static World current = new World();
	internal static float s_Time, s_DeltaTime;
	internal static int s_Frame;
	public List<GameObject> objects = new List<GameObject>();
	public List<Drawn> drawn = new List<Drawn>();
	internal HashSet<KeyCode> m_Keys = new HashSet<KeyCode>(), m_LastKeys = new HashSet<KeyCode>();
	internal Dictionary<string, float> m_Axes = new Dictionary<string, float>();
	internal HashSet<(Collider, Collider)> m_Touching = new HashSet<(Collider, Collider)>();

	public World() { s_Worlds.Add(this); }

	// Ends every world, their objects destroyed at once, and starts a first world anew.
	public static void Reset() {
		foreach (World w in s_Worlds) { w.objects.ForEach(go => go.m_Destroyed = true); }
		s_Worlds.Clear();
		current = new World();
	}

	public static void Frame(float deltaTime) {
		World saved = current;
		s_DeltaTime = deltaTime;
		s_Time += deltaTime;
		s_Frame++;
		foreach (World w in s_Worlds.ToArray()) {
			current = w;
			w.Step();
		}
		current = saved;
	}

	/// <summary>
	/// FixedUpdate runs once a frame whatever deltaTime is, and contacts are sent after Update and
	/// the coroutines. Unity runs FixedUpdate on its own fixed step, with the collision callbacks
	/// before Update.
	/// </summary>
	void Step() {
		List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		foreach (GameObject go in objects.ToArray()) { scripts.AddRange(go.GetComponents<MonoBehaviour>()); }
		foreach (MonoBehaviour mb in scripts) {
			if (!mb.m_Started) {
				mb.m_Started = true;
				mb.Call("Start");
			}
		}
		Run(scripts, "FixedUpdate");
		Run(scripts, "Update");
		scripts.ForEach(mb => mb.RunCoroutines());
		Physics.Contacts(this);
		Run(scripts, "LateUpdate");
		drawn.Clear();
		Run(scripts, "OnGUI");
		foreach (GameObject go in objects.ToArray()) {
			if (go.m_DestroyAt <= s_Time && !go.m_Destroyed) { go.Remove(); }
		}
		m_LastKeys = new HashSet<KeyCode>(m_Keys);
	}

	static void Run(List<MonoBehaviour> scripts, string method) {
		foreach (MonoBehaviour mb in scripts) {
			GUI.matrix = Matrix4x4.identity;
			GUI.color = Color.white;
			if (mb.enabled) { mb.Call(method); }
		}
	}
}

public static class Time {
	public static float time { get { return World.s_Time; } }
	public static float deltaTime { get { return World.s_DeltaTime; } }
	/// <summary>
	/// This gives the simulated clock, the same as time; in Unity it is real time since startup.
	/// </summary>
	public static float realtimeSinceStartup { get { return World.s_Time; } }
}

public enum KeyCode { Alpha1 = 49, Alpha2, Alpha3, Alpha4 }

public static class Input {
	public static void SetKey(KeyCode key, bool held) {
		if (held) { World.current.m_Keys.Add(key); } else { World.current.m_Keys.Remove(key); }
	}
	public static void SetAxis(string axisName, float value) { World.current.m_Axes[axisName] = value; }
	public static bool GetKeyDown(KeyCode key) { return World.current.m_Keys.Contains(key) && !World.current.m_LastKeys.Contains(key); }
	public static bool GetKeyUp(KeyCode key) { return !World.current.m_Keys.Contains(key) && World.current.m_LastKeys.Contains(key); }
	public static float GetAxis(string axisName) { return World.current.m_Axes.GetValueOrDefault(axisName); }
}

public static class Debug {
	public static void Log(object message) { Console.WriteLine(message); }
	public static void LogError(object message) { Console.Error.WriteLine(message); }
}

public static class Random {
	static System.Random s_Random = new System.Random();
	/// <summary>
	/// NextDouble never reaches 1, so max is never returned; Unity's float Range can return max.
	/// </summary>
	public static float Range(float min, float max) { return min + (float)s_Random.NextDouble() * (max - min); }
}

public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

public class WaitForSeconds {
	internal float m_Seconds;
	public WaitForSeconds(float seconds) { m_Seconds = seconds; }
}

public class RPC : Attribute { }

// Prefabs are Resources/<path>.prefab beside the running assembly, one line a component:
// "TypeName member=value ..."; the line "GameObject ..." sets members of the object itself.
public static class Resources {
	public static Object Load(string path) { return Load(path, typeof(GameObject)); }
	public static Object Load(string path, Type systemTypeInstance) {
		// Any Mesh request gives a new unit cube, whatever the path; Unity loads the asset at that
		// path.
		if (systemTypeInstance == typeof(Mesh)) { return Mesh.Cube(); }
		string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".prefab");
		if (systemTypeInstance != typeof(GameObject) || !File.Exists(file)) { return null; }
		GameObject template = new GameObject(Path.GetFileName(path), null);
		foreach (string line in File.ReadAllLines(file)) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) { continue; }
			object target = words[0] == "GameObject" ? template : template.AddComponent(FindType(words[0]));
			for (int i = 1; i < words.Length; i++) {
				string[] pair = words[i].Split('=');
				FieldInfo f = target.GetType().GetField(pair[0]);
				PropertyInfo p = target.GetType().GetProperty(pair[0]);
				Type type = f != null ? f.FieldType : p.PropertyType;
				object value = typeof(Object).IsAssignableFrom(type) ? Load(pair[1], type)
					: type.IsEnum ? Enum.Parse(type, pair[1]) : Convert.ChangeType(pair[1], type, CultureInfo.InvariantCulture);
				if (f != null) { f.SetValue(target, value); } else { p.SetValue(target, value); }
			}
		}
		return template;
	}
	static Type FindType(string typeName) {
		Type type = typeof(Object).Assembly.GetType("UnityEngine." + typeName);
		foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) { type = type ?? a.GetType(typeName); }
		return type;
	}
}
