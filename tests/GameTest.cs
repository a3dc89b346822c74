using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts in a fresh first world.
public abstract class GameTest {
	protected GameTest() { World.Reset(); }

	protected static void Frames(int count) {
		for (int i = 0; i < count; i++) { World.Frame(0.02f); }
	}

	protected static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f) {
		Assert.True(Vector3.Distance(expected, actual) < tolerance, expected + " != " + actual);
	}

	protected static void Press(KeyCode key) {
		Input.SetKey(key, true);
		Frames(1);
		Input.SetKey(key, false);
	}

	// What a scene holds for one player: the background camera and a started ShipHandler with view id 1,
	// which has saved a ship built from blocks (a unit apart along x, unturned) in the ship editor, then left it.
	protected static ShipHandler Player(params BlockTypes[] types) {
		new GameObject("SpaceCamera").AddComponent<SU_SpaceSceneCamera>();
		GameObject go = new GameObject("ShipHandler");
		go.AddComponent<PhotonView>().viewID = 1;
		ShipHandler handler = go.AddComponent<ShipHandler>();
		GameObject root = new GameObject("Ship");
		for (int i = 0; i < types.Length; i++) { Block(root, types[i], new Vector3(i, 0, 0), Quaternion.identity); }
		handler.SaveShip(root);
		Object.Destroy(root);
		Frames(1);
		return handler;
	}

	protected static GameObject Block(GameObject root, BlockTypes type, Vector3 offset, Quaternion turn) {
		GameObject block = (GameObject)Object.Instantiate(BlockHandler.Instance.GetBlockGO(type));
		block.transform.parent = root.transform;
		block.transform.localPosition = offset;
		block.transform.localRotation = turn;
		return block;
	}

	protected static GameObject Asteroid(Vector3 position) {
		GameObject go = new GameObject("Asteroid");
		go.AddComponent<VitalsModule>();
		go.AddComponent<Asteroid>();
		go.AddComponent<MeshCollider>().mesh = (Mesh)Resources.Load("Meshes/Asteroid", typeof(Mesh));
		go.transform.position = position;
		go.transform.localScale = Vector3.one * 3;
		return go;
	}
}
