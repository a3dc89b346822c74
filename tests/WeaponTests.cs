/*
 * Checks the weapons on loaded ships. The laser, fired with key 1, shoots from its block along the
 * camera's aim and damages an asteroid. The turret, held on key 2, emits, plays sound and takes
 * health in steps of 5, but only while the key is held. A homing missile hits its asteroid once
 * and explodes. An asteroid spins when damaged and explodes when its health is gone.
 */
using UnityEngine;
using Xunit;

public class WeaponTests : GameTest {
	[Fact]
	public void LaserShootsAlongTheCameraRayAndDamages() {
		GameObject ship = Player(BlockTypes.Laser).LoadShip();
		GameObject camera = new GameObject("Camera") { tag = "MainCamera" };
		camera.AddComponent<Camera>();
		camera.transform.position = new Vector3(0, 3, -10);
		camera.transform.LookAt(Vector3.zero);
		// direction runs from the camera to (0, 0, 10). The asteroid is put 15 units along it from
		// (0, 0, 2), where the bullet is expected to start.
		Vector3 direction = (new Vector3(0, 0, 10) - camera.transform.position).normalized;
		VitalsModule asteroid = Asteroid(new Vector3(0, 0, 2) + direction * 15).GetComponent<VitalsModule>();
		Press(KeyCode.Alpha1);
		GameObject bullet = GameObject.Find("LaserBullet(Clone)");
		Near(new Vector3(0, 0, 2), bullet.transform.position);
		Frames(1);
		Near(direction, (bullet.transform.position - new Vector3(0, 0, 2)).normalized);
		Frames(20);
		Assert.True(asteroid.m_Health < 100);
		Assert.True(bullet == null);
	}

	[Fact]
	public void TurretDamagesWhatItsRayMeetsWhileHeld() {
		GameObject ship = Player(BlockTypes.Turret).LoadShip();
		VitalsModule asteroid = Asteroid(new Vector3(0, 10, 0)).GetComponent<VitalsModule>();
		ParticleEmitter emitter = ship.GetComponentInChildren<ParticleEmitter>();
		AudioSource audio = ship.GetComponentInChildren<AudioSource>();
		Frames(1);
		Input.SetKey(KeyCode.Alpha2, true);
		// 50 frames is 1 s with the key held. Health between 40 and 60, and a multiple of 5, shows
		// the damage came in steps of 5.
		Frames(50);
		Assert.True(emitter.emit && audio.isPlaying);
		Assert.InRange(asteroid.m_Health, 40f, 60f);
		Assert.Equal(0f, asteroid.m_Health % 5);
		Input.SetKey(KeyCode.Alpha2, false);
		// One frame after release lets the turret stop, and the 20 frames after that must take no
		// more health.
		Frames(1);
		float health = asteroid.m_Health;
		Frames(20);
		Assert.False(emitter.emit || audio.isPlaying);
		Assert.Equal(health, asteroid.m_Health);
	}

	[Fact]
	public void HomingMissileHitsItsTarget() {
		GameObject asteroid = Asteroid(new Vector3(5, 0, 20));
		GameObject missile = new GameObject("Missile");
		missile.AddComponent<Rigidbody>();
		// The missile's Rigidbody is what lets Physics.Contacts report its overlap with the
		// asteroid. The asteroid's unit-cube box is 3 units wide, from its scale.
		missile.AddComponent<MeshCollider>().mesh = (Mesh)Resources.Load("Meshes/Missile", typeof(Mesh));
		missile.AddComponent<WeaponMissile>().m_TargetGO = asteroid;
		Frames(200);
		// 75 left means a single hit of 25 from the asteroid's 100, the total that the 60 and 40
		// of damage below use up.
		Assert.Equal(75f, asteroid.GetComponent<VitalsModule>().m_Health);
		Assert.True(missile == null);
		Assert.NotNull(GameObject.Find("ShockwaveExplosion(Clone)"));
	}

	[Fact]
	public void AsteroidSpinsUntilItsHealthIsGone() {
		GameObject asteroid = Asteroid(new Vector3(0, 0, 5));
		Frames(1);
		Quaternion before = asteroid.transform.rotation;
		// 60 of damage must leave the asteroid spinning and still there; the next 40, 100 in all,
		// must destroy it and leave an explosion where it stood.
		asteroid.SendMessage("ApplyDamage", 60f);
		Frames(1);
		Assert.NotEqual(before, asteroid.transform.rotation);
		Assert.Null(GameObject.Find("ShockwaveExplosion(Clone)"));
		asteroid.SendMessage("ApplyDamage", 40f);
		Frames(1);
		Assert.True(asteroid == null);
		Near(new Vector3(0, 0, 5), GameObject.Find("ShockwaveExplosion(Clone)").transform.position);
	}
}
