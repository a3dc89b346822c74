/*
 * Checks the cloak and shield blocks, driven by keys 3 and 4 through Press and Frames. The cloak,
 * while up, hides the renderer of the ship in its own world and of its copy in a second world, and
 * its wider box catches rays. The shield's renderer fades its _Cutoff in and out and leaves a
 * Light where a body strikes it while it is raised.
 */
using UnityEngine;
using Xunit;

public class CloakShieldTests : GameTest {
	[Fact]
	public void CloakRaisesAndLowersHereAndOnTheOthersCopy() {
		// World.current goes to second only while the other player is set up, then back to first,
		// because Press and Physics.Raycast act on World.current.
		World first = World.current, second = new World();
		ShipHandler one = Player(BlockTypes.Cloak, BlockTypes.Laser);
		World.current = second;
		Player(BlockTypes.Laser).NetworkCreateSelf();
		World.current = first;
		one.NetworkCreateSelf();
		// copy is the last LoadedSpaceship in the second world, taken as that world's copy of the
		// first player's ship.
		Frames(1);
		GameObject ship = first.objects.Find(go => go.name == "LoadedSpaceship");
		GameObject copy = second.objects.FindLast(go => go.name == "LoadedSpaceship");
		RefractionShader cloak = ship.GetComponentInChildren<RefractionShader>();
		RaycastHit hit;
		// Beside the ship, through the cloak's wider box: it takes hits only while it is up.
		Vector3 beside = new Vector3(-1.8f, 0, -10);
		Assert.False(Physics.Raycast(beside, Vector3.forward, out hit, 20));
		Press(KeyCode.Alpha3);
		// 250 frames of 0.02 s each give 5 s of Time.time for the cloak to come fully up before
		// the checks.
		Frames(250);
		Assert.True(Physics.Raycast(beside, Vector3.forward, out hit, 20));
		foreach (GameObject s in new[] { ship, copy }) { Assert.False(s.GetComponent<MeshRenderer>().enabled); }
		// Assert.Equal with a precision of 1 rounds both values to one decimal, so a _Cutoff near
		// 1 passes.
		Assert.Equal(1f, cloak.renderer.material.GetFloat("_Cutoff"), 1);
		Assert.True(cloak.renderer.material.GetFloat("_Distortion") > 0);
		Press(KeyCode.Alpha3);
		Frames(300);
		Assert.True(ship.GetComponent<MeshRenderer>().enabled);
		Assert.False(cloak.renderer.enabled);
	}

	[Fact]
	public void ShieldFadesInAndOut() {
		GameObject ship = Player(BlockTypes.Shield).LoadShip();
		Renderer shield = ship.GetComponentInChildren<UtilityShieldGO>().renderer;
		Press(KeyCode.Alpha4);
		// After 240 frames (4.8 s) the fade must still be going, with _Cutoff above 0; 20 more
		// frames (5.2 s in all) must bring it to exactly 0.
		Frames(240);
		Assert.True(shield.enabled);
		Assert.True(shield.material.GetFloat("_Cutoff") > 0);
		Frames(20);
		Assert.Equal(0f, shield.material.GetFloat("_Cutoff"));
		Press(KeyCode.Alpha4);
		Frames(260);
		Assert.False(shield.enabled);
	}

	[Fact]
	public void HitOnTheShieldLightsUpWhereItStruck() {
		UtilityShieldGO shield = Player(BlockTypes.Shield).LoadShip().GetComponentInChildren<UtilityShieldGO>();
		GameObject body = new GameObject("Body");
		body.AddComponent<Rigidbody>();
		body.AddComponent<MeshCollider>().mesh = (Mesh)Resources.Load("Meshes/Body", typeof(Mesh));
		// Each pass starts the body at z = -20, well clear, then moves it to z = -1 in one step.
		// That makes the boxes start to overlap within a single frame, and because the body has a
		// Rigidbody, Physics.Contacts reports it. Only the raised pass must leave a Light.
		foreach (bool raised in new[] { false, true }) {
			body.transform.position = new Vector3(0, 0, -20);
			if (raised) { Press(KeyCode.Alpha4); }
			Frames(260);
			body.transform.position = new Vector3(0, 0, -1);
			Frames(1);
			Assert.Equal(raised, shield.GetComponentInChildren<Light>() != null);
		}
		// Physics.Contacts puts the contact point at the centre of the two boxes' overlap. The
		// body's unit-cube box spans z from -1.5 to -0.5, and -0.875 is the centre of its overlap
		// with the shield's box.
		Near(new Vector3(0, 0, -0.875f), shield.GetComponentInChildren<Light>().transform.position);
		// 60 more frames (1.2 s) must remove the hit light.
		Frames(60);
		Assert.Null(shield.GetComponentInChildren<Light>());
	}
}
