/*
 * Checks that a ship built and saved from the editor loads back with the same block types, local
 * positions and turns, every block inside its combined mesh's bounds. A later save must replace
 * the first one. Mouse and keyboard axes must turn and drive the loaded ship.
 */
using UnityEngine;
using Xunit;

public class ShipTests : GameTest {
	[Fact]
	public void SavedShipLoadsBackAndASecondSaveReplacesIt() {
		ShipHandler handler = Player();
		GameObject root = new GameObject("Ship");
		root.transform.position = new Vector3(5, 2, -3);
		root.transform.rotation = Quaternion.Euler(0, 90, 0);
		// The blocks sit off-centre and are turned about different axes, under a root that is
		// itself moved and turned, so only a layout kept relative to the root passes.
		GameObject[] built = {
			Block(root, BlockTypes.Laser, new Vector3(0, 0, 2), Quaternion.Euler(0, 30, 0)),
			Block(root, BlockTypes.Turret, new Vector3(1, 0, 0), Quaternion.Euler(90, 0, 0)),
			Block(root, BlockTypes.Cloak, new Vector3(-1, 1, 0), Quaternion.identity)
		};
		handler.SaveShip(root);
		GameObject ship = handler.LoadShip();
		AttachableBlock[] loaded = ship.GetComponentsInChildren<AttachableBlock>();
		Assert.Equal(3, loaded.Length);
		Bounds bounds = ship.GetComponent<MeshFilter>().mesh.bounds;
		for (int i = 0; i < 3; i++) {
			Assert.Equal(built[i].GetComponent<AttachableBlock>().m_BlockType, loaded[i].GetBlockTypeEnum());
			Near(built[i].transform.localPosition, loaded[i].transform.localPosition);
			// Comparing both forward and up fixes the whole rotation; one axis alone would let a
			// roll about it pass.
			Near(built[i].transform.localRotation * Vector3.forward, loaded[i].transform.localRotation * Vector3.forward);
			Near(built[i].transform.localRotation * Vector3.up, loaded[i].transform.localRotation * Vector3.up);
			Assert.True(bounds.Contains(loaded[i].transform.localPosition));
		}
		Object.Destroy(built[1]);
		// The frame's end removes the objects due for destruction, so the second save no longer
		// sees the destroyed turret.
		Frames(1);
		handler.SaveShip(root);
		Assert.Equal(2, handler.LoadShip().GetComponentsInChildren<AttachableBlock>().Length);
	}

	[Fact]
	public void AxesFlyTheShip() {
		GameObject ship = Player(BlockTypes.Laser).LoadShip();
		ship.AddComponent<MouseMovement>();
		ship.AddComponent<KeyboardMovement>();
		Input.SetAxis("Mouse X", 5);
		Frames(1);
		Input.SetAxis("Mouse X", 0);
		Assert.True(ship.transform.eulerAngles.y > 1);
		Vector3 start = ship.transform.position, forward = ship.transform.forward;
		Input.SetAxis("Vertical", 1);
		Frames(10);
		// With Vertical at 1 for 10 frames, the ship must move along the forward it had after the
		// turn.
		Near(forward, (ship.transform.position - start).normalized);
	}
}
