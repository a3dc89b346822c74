/*
 * Builds a shield object in Awake from a new GameObject with mesh, renderer, collider, GPU_4D and
 * UtilityShieldGO components. Its material comes from the Objects/Shield prefab, and
 * CreateShieldMesh later gives it the prefab's mesh and fits it around the parent ship. The shield
 * fades in or out by moving the material's _Cutoff. Initiate needs a PhotonView on this object: it
 * sends the matching buffered RPC to other clients and runs the coroutine locally. m_Raised
 * changes only when a coroutine finishes.
 */
using UnityEngine;
using System.Collections;

public class UtilityShield : MonoBehaviour {

    private GameObject  m_ShieldGO;
    private MeshFilter  C_ShieldMesh;
    private MeshCollider C_ShieldMeshC;
    private MeshRenderer C_ShieldMeshR;
    private GPU_4D       C_ShieldShaderS;
    private Material     m_ShieldMaterial;
    private UtilityShieldGO C_ShieldGOScript;

    private GameObject m_ShieldPrefab;
    private bool       m_Raised;
	
    private void Awake() {
        m_ShieldGO = new GameObject("ShieldGO_");
        Debug.Log("ShieldGO_Init: " + m_ShieldGO.transform.position);
        C_ShieldMesh = m_ShieldGO.AddComponent<MeshFilter>();
		C_ShieldMeshR = m_ShieldGO.AddComponent<MeshRenderer>();
		C_ShieldMeshC = m_ShieldGO.AddComponent<MeshCollider>();
        C_ShieldShaderS = m_ShieldGO.AddComponent<GPU_4D>();
        C_ShieldGOScript = m_ShieldGO.AddComponent<UtilityShieldGO>();
		
		m_ShieldMaterial = Resources.Load("Shaders/ShieldMaterial", typeof(Material)) as Material; 
        m_ShieldPrefab = Resources.Load("Objects/Shield", typeof(GameObject)) as GameObject;
        // The renderer takes the prefab's shared material; the mesh is assigned later, in
        // CreateShieldMesh.
        C_ShieldMeshR.material = m_ShieldPrefab.renderer.sharedMaterial;
    }
	
    public void Initiate(ControlGroups ID) {
		if(ID == ControlGroups.Shield) {
            if (m_Raised) {
                this.gameObject.GetPhotonView().RPC("NetworkLowerShield", PhotonTargets.OthersBuffered);
                StartCoroutine("LowerShield");
            } else {
                this.gameObject.GetPhotonView().RPC("NetworkRaiseShield", PhotonTargets.OthersBuffered);
                StartCoroutine("RaiseShield");
            }
		}
	}
	
    [RPC]
    public void NetworkRaiseShield() {
        StartCoroutine("RaiseShield");
    }

    [RPC]
    public void NetworkLowerShield() {
        StartCoroutine("LowerShield");
    }
	
    public void HandleInit() {
        CreateShieldMesh();
    }
	
	public void CreateShieldMesh() {
        // The same prefab mesh serves both rendering and collision, so hits land on the visible
        // shape.
        C_ShieldMesh.mesh = m_ShieldPrefab.GetComponent<MeshFilter>().sharedMesh;
        C_ShieldMeshC.mesh = m_ShieldPrefab.GetComponent<MeshFilter>().sharedMesh;

        // Grows from a zero box at the shield's position to include the parent mesh's bounds. A
        // size of (4, 2, 6) gives a scale of (8, 2, 9) and a z offset of 3.
        Bounds Boundingbox = new Bounds(m_ShieldGO.transform.position, Vector3.zero);
        Boundingbox.Encapsulate(transform.parent.gameObject.GetComponent<MeshFilter>().sharedMesh.bounds);
        Debug.Log("Bounds: " + Boundingbox.size);
        m_ShieldGO.transform.localScale        = new Vector3(Boundingbox.size.x * 2, Boundingbox.size.y, Boundingbox.size.z * 1.5f);
        Vector3 offset                          = new Vector3(0f, 0f, Boundingbox.size.z * .5f);
        m_ShieldGO.transform.position = transform.parent.transform.position - offset;
        // Parenting comes after placement, so the shield keeps its world position and then follows
        // the ship.
        m_ShieldGO.transform.parent = transform.parent.transform;
        // Starts fully cut off and hidden, with the collider off, until RaiseShield runs.
        C_ShieldMeshR.renderer.material.SetFloat("_Cutoff", 1f);
		C_ShieldMeshR.renderer.enabled                = false;
        C_ShieldMeshC.enabled                         = false;
        Debug.Log("ShieldGO_: " + m_ShieldGO.transform.position);
	}

    IEnumerator LowerShield() {
        // Always starts from 0, whatever the current cutoff. At 0.2 per second it takes about 5 s,
        // and stops early if m_Raised is cleared.
        float Alpha = 0f;
        while (Alpha < 1 && m_Raised) {
            Alpha += 0.2f * Time.deltaTime;
            C_ShieldMeshR.renderer.material.SetFloat("_Cutoff", Alpha);
            yield return null;
        }
        C_ShieldMeshR.renderer.enabled = false;
        C_ShieldMeshC.enabled = false;
        m_Raised = false;
    }

    IEnumerator RaiseShield() {
        C_ShieldMeshR.renderer.enabled = true;
        C_ShieldMeshC.enabled = true;
        // Starts from the current _Cutoff. From 1, the fade to 0 at 0.2 per second takes 5 s. If
        // the shield is already raised, the loop is skipped and only the renderer and collider are
        // switched on.
        float Alpha = C_ShieldMeshR.renderer.material.GetFloat("_Cutoff");
        while (Alpha > 0 && !m_Raised) {
            Alpha -= 0.2f * Time.deltaTime;    
            if (Alpha < 0) {
                Alpha = 0.0f;
            }
            C_ShieldMeshR.renderer.material.SetFloat("_Cutoff", Alpha);
            yield return null;
        }
        m_Raised = true;
    }
}
