/*
 * Checks two players in two worlds joined over the network. Each sees the other's ship with the
 * same block types and view id, and the own ship gets the main camera and a radar blip. Flying it
 * moves the copy in the other world to the same place, and a received layout carrying a DTD is
 * refused with no ship built.
 */
using System.Text;
using System.Xml;
using UnityEngine;
using Xunit;

public class NetworkTests : GameTest {
	/// <summary>
	/// Ships are found by the name LoadedSpaceship, in the order the world's objects list holds
	/// them.
	/// </summary>
	static GameObject[] Ships(World world) { return world.objects.FindAll(go => go.name == "LoadedSpaceship").ToArray(); }

	static BlockTypes[] Types(GameObject ship) {
		return System.Array.ConvertAll(ship.GetComponentsInChildren<AttachableBlock>(), b => b.GetBlockTypeEnum());
	}

	[Fact]
	public void PlayersJoinSeeEachOthersShipAndFollowIt() {
		World first = World.current;
		Player(BlockTypes.Laser, BlockTypes.Turret).NetworkCreateSelf();
		World second = World.current = new World();
		// Joins late: the first frame, in Player, brings the buffered ship before this player has one.
		Player(BlockTypes.Cloak, BlockTypes.Shield, BlockTypes.Laser).NetworkCreateSelf();
		World.current = first;
		Frames(1);
		GameObject[] ones = Ships(first), twos = Ships(second);
		// In the first world the own ship was made first, so ones[1] is the second player's copy.
		// In the second world the buffered copy came first, so twos[1] is that player's own ship
		// and twos[0] the first player's copy.
		GameObject own = ones[0], copy = ones[1];
		Assert.Equal(Types(twos[1]), Types(copy));
		Assert.Equal(twos[1].GetPhotonView().viewID, copy.GetPhotonView().viewID);
		Assert.True(own.GetPhotonView().viewID > 1000);
		GameObject camera = own.GetComponent<NetworkSpaceshipController>().m_SpaceshipCamera;
		Assert.Same(Camera.main, camera.GetComponent<Camera>());
		Assert.Same(own.transform, camera.GetComponent<SU_CameraFollow>().target);
		foreach (World world in new[] { first, second }) {
			MeshRenderer[] blips = world.objects.Find(go => go.GetComponent<RadarSystem>() != null).GetComponentsInChildren<MeshRenderer>();
			Assert.Equal(new[] { Color.green, Color.yellow }, System.Array.ConvertAll(blips, b => b.material.color));
			Assert.Equal(new[] { 0.2f, 0.1f }, System.Array.ConvertAll(blips, b => b.transform.localScale.x));
		}
		foreach (float axis in new[] { copy.transform.position.x, copy.transform.position.y, copy.transform.position.z }) { Assert.InRange(axis, -10f, 10f); }
		// With Vertical at 1 for 30 frames (0.6 s), then 60 frames at rest, the own ship must pass
		// z = 5, and its copy in the second world must end within 0.01 of it.
		Input.SetAxis("Vertical", 1);
		Frames(30);
		Input.SetAxis("Vertical", 0);
		Frames(60);
		Assert.True(own.transform.position.z > 5);
		Near(own.transform.position, twos[0].transform.position);
	}

	[Fact]
	public void ReceivedLayoutWithADtdIsRefused() {
		ShipHandler handler = Player();
		// The DOCTYPE declares an internal entity. Receiving it as view 2000 must throw, with an
		// XmlException inside, and leave no ship in the world.
		string xml = "<?xml version=\"1.0\"?><!DOCTYPE ArrayOfSerializedBlock [<!ENTITY e \"x\">]><ArrayOfSerializedBlock />";
		System.Exception e = Assert.ThrowsAny<System.Exception>(() => handler.NetworkReceiveShip(Encoding.Default.GetBytes(xml), 2000));
		Assert.IsType<XmlException>(e.InnerException);
		Assert.Empty(Ships(World.current));
	}
}
