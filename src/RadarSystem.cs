using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 3D radar: a blip under the radar for each target, at the target's offset from the centre object
/// times m_Scale; a blip whose target is gone goes too.
/// </summary>
public class RadarSystem : MonoBehaviour {

	public float m_Scale = 0.01f;
	GameObject m_Center;
	List<GameObject> m_Targets = new List<GameObject>();
	List<GameObject> m_Blips = new List<GameObject>();

	public void StartMe(GameObject center) {
		m_Center = center;
	}

	public void AddRadarBlip(GameObject target, Color color, float size) {
		GameObject blip = new GameObject("RadarBlip");
		blip.AddComponent<MeshFilter>().mesh = Resources.Load("Meshes/RadarBlip", typeof(Mesh)) as Mesh;
		blip.AddComponent<MeshRenderer>().material.color = color;
		blip.transform.parent = transform;
		blip.transform.localScale = Vector3.one * size;
		m_Targets.Add(target);
		m_Blips.Add(blip);
	}

	void Update() {
		for (int i = m_Blips.Count - 1; i >= 0; i--) {
			if (!m_Targets[i]) {
				Destroy(m_Blips[i]);
				m_Targets.RemoveAt(i);
				m_Blips.RemoveAt(i);
			} else if (m_Center) {
				m_Blips[i].transform.localPosition = (m_Targets[i].transform.position - m_Center.transform.position) * m_Scale;
			}
		}
	}
}
