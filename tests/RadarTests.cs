/*
 * Checks the radars and two small helpers. The screen radar draws a line and an icon for a tagged
 * object in range, only one draw when the object is out of range, and a faint icon near the limit.
 * The rects that Drawing.DrawLine records, mapped through their GUI.matrix, run between its
 * endpoints. Radar blips follow their targets and are destroyed with them, and Timer,
 * Utility.ScaleToLength and ShieldScroll are checked against the 20 ms frame clock.
 */
using UnityEngine;
using Xunit;

public class RadarTests : GameTest {
	/// <summary>
	/// A line is recorded as a rect under a matrix. The rect's top-left must map to from, and the
	/// point one unit further along x must map to to, each within 1 pixel.
	/// </summary>
	static void Line(Drawn line, Vector2 from, Vector2 to) {
		Near(from, line.matrix.MultiplyPoint3x4(new Vector3(line.rect.x, line.rect.y, 0)), 1);
		Near(to, line.matrix.MultiplyPoint3x4(new Vector3(line.rect.x + 1, line.rect.y, 0)), 1);
	}

	[Fact]
	public void ScreenRadarShowsTaggedObjectsInRangeAndFadesNearTheLimit() {
		GameObject camera = new GameObject("Camera") { tag = "MainCamera" };
		camera.AddComponent<Camera>();
		new GameObject("_Radar2013").transform.position = new Vector3(2, -1, 10);
		UtilityRadar radar = new GameObject("Radar").AddComponent<UtilityRadar>();
		radar.centerObject = new GameObject("Ship").transform;
		radar.RadaObjects = new[] { new UtilityRadar.RComp { TagName = "Enemy" } };
		GameObject enemy = new GameObject("Enemy") { tag = "Enemy" };
		enemy.transform.position = new Vector3(30, 10, 40);
		Frames(1);
		// Of the three draws, drawn[1] must be a line from 10 pixels above the centre of drawn[2]
		// down to that centre; drawn[2] is taken as a 32 by 32 icon.
		Assert.Equal(3, World.current.drawn.Count);
		Rect icon = World.current.drawn[2].rect;
		Vector2 center = new Vector2(icon.x + 16, icon.y + 16);
		Line(World.current.drawn[1], new Vector2(center.x, center.y + 10), center);
		enemy.transform.position = new Vector3(0, 0, 250);
		Frames(1);
		// At z = 250 the enemy must be out of range, leaving a single draw.
		Assert.Single(World.current.drawn);
		enemy.transform.position = new Vector3(0, 0, 190);
		Frames(1);
		Assert.InRange(World.current.drawn[2].color.a, 0.05f, 0.2f);
	}

	[Fact]
	public void DrawnLineRunsFromItsFirstPointToItsSecond() {
		// GUI.matrix is reset by hand because DrawLine is called outside a frame, where World's
		// Run would otherwise reset it.
		GUI.matrix = Matrix4x4.identity;
		Drawing.DrawLine(new Vector2(10, 20), new Vector2(40, 60));
		Drawing.DrawLine(new Vector2(10, 60), new Vector2(40, 20));
		Line(World.current.drawn[0], new Vector2(10, 20), new Vector2(40, 60));
		Line(World.current.drawn[1], new Vector2(10, 60), new Vector2(40, 20));
	}

	[Fact]
	public void RadarBlipsFollowTheirTargetsAndGoWithThem() {
		RadarSystem radar = ((GameObject)Object.Instantiate(Resources.Load("Objects/Radar"))).GetComponent<RadarSystem>();
		GameObject center = new GameObject("Center"), target = new GameObject("Target");
		center.transform.position = new Vector3(10, 0, 0);
		target.transform.position = new Vector3(10, 0, 50);
		radar.StartMe(center);
		radar.AddRadarBlip(target, Color.yellow, 0.1f);
		Transform blip = radar.GetComponentInChildren<MeshRenderer>().transform;
		Frames(1);
		// The blip must sit at the target's offset from the centre, (0, 0, 50), times the radar's
		// m_Scale.
		Near(new Vector3(0, 0, 50) * radar.m_Scale, blip.localPosition);
		target.transform.position = new Vector3(10, 20, 50);
		Frames(1);
		Near(new Vector3(0, 20, 50) * radar.m_Scale, blip.localPosition);
		Object.Destroy(target);
		// Two frames after the target is destroyed, the blip must be destroyed too.
		Frames(2);
		Assert.True(blip == null);
	}

	[Fact]
	public void HelpersTickScaleAndScroll() {
		// At 20 ms a frame, 3 frames (60 ms) must not reach the tick of 100, and 7 (140 ms) must,
		// reporting true only once. After SetTick(100), 1 frame is too few and 6 more (120 ms) are
		// enough.
		Timer timer = new Timer(100);
		Frames(3);
		Assert.False(timer.GetUpdate());
		Frames(4);
		Assert.True(timer.GetUpdate());
		Assert.False(timer.GetUpdate());
		timer.SetTick(100);
		Frames(1);
		Assert.False(timer.GetUpdate());
		Frames(5);
		Assert.True(timer.GetUpdate());
		Near(new Vector3(3, 3, 3), Utility.ScaleToLength(new Vector3(6, 6, 6), new Vector3(2, 2, 2), Vector3.one));
		GameObject shield = new GameObject("Shield");
		Material material = shield.AddComponent<MeshRenderer>().material;
		shield.AddComponent<ShieldScroll>();
		Frames(1);
		Vector2 before = material.GetTextureOffset("_ShieldTexture");
		Frames(1);
		Vector2 after = material.GetTextureOffset("_ShieldTexture");
		// Each frame, ShieldScroll must move the x offset of _ShieldTexture forward, and
		// _ShieldTex2 must sit at twice that offset.
		Assert.True(after.x > before.x && before.x > 0);
		Near(after * 2, material.GetTextureOffset("_ShieldTex2"));
	}
}
