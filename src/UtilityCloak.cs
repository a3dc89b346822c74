/*
 * Spawns a cloak from the Objects/Cloak prefab, fits it around the parent ship, and fades it with
 * coroutines that drive the material's _Cutoff and the refraction distortion. Awake creates it
 * hidden. HandleInit must run once this component has a parent, to size and attach it. Initiate
 * picks the direction from m_Raised, which each coroutine sets only when it finishes. It then
 * sends the matching buffered Photon RPC to other clients and starts the same coroutine locally.
 */
using UnityEngine;
using System.Collections;

public class UtilityCloak : MonoBehaviour {

    private GameObject  m_CloakGO;
    private MeshFilter  C_CloakMesh;
    private MeshCollider C_CloakMeshC;
    private MeshRenderer C_CloakMeshR;
    private GPU_4D       C_CloakShaderS;
    private RefractionShader C_CloakShaderRef;
    private Material     m_CloakMaterial;
    private Material     m_CloakMaterialRefraction;

    private GameObject m_CloakPrefab;
    private bool       m_Raised;
	
    private void Awake() {
        m_CloakPrefab = Resources.Load("Objects/Cloak", typeof(GameObject)) as GameObject;
        m_CloakGO = Instantiate(m_CloakPrefab) as GameObject;
        Debug.Log("CloakGO_Init: " + m_CloakGO.transform.position);
        C_CloakMesh = m_CloakGO.GetComponent<MeshFilter>();
		C_CloakMeshR = m_CloakGO.GetComponent<MeshRenderer>();
		C_CloakMeshC = m_CloakGO.GetComponent<MeshCollider>();
        C_CloakShaderS = m_CloakGO.GetComponent<GPU_4D>();
        C_CloakShaderRef = m_CloakGO.GetComponent<RefractionShader>();
		
		m_CloakMaterial = Resources.Load("Shaders/CloakMaterial", typeof(Material)) as Material; 
		m_CloakMaterialRefraction = Resources.Load("@Shaders/FX-Refraction", typeof(Material)) as Material; 
		
		C_CloakMeshR.renderer.enabled = false;
    }
	
    public void Initiate(ControlGroups ID) {
		if(ID == ControlGroups.Cloak) {
            if (m_Raised) {
                // The RPC is sent only when the parent has a PhotonView; the local coroutine runs
                // either way.
                if (transform.parent.gameObject.GetPhotonView() != null) {
                    transform.parent.gameObject.GetPhotonView().RPC("NetworkLowerCloak", PhotonTargets.OthersBuffered);
                }
                StartCoroutine("LowerCloak");
            } else {
                if (transform.parent.gameObject.GetPhotonView() != null) {
                    transform.parent.gameObject.GetPhotonView().RPC("NetworkRaiseCloak", PhotonTargets.OthersBuffered);
                }
                StartCoroutine("RaiseCloak");
            }
		}
	}
	
    [RPC]
    public void NetworkRaiseCloak() {
        StartCoroutine("RaiseCloak");
    }

    [RPC]
    public void NetworkLowerCloak() {
        StartCoroutine("LowerCloak");
    }
	
    public void HandleInit() {
        CreateCloakMesh();
    }
	
	public void CreateCloakMesh() {
        C_CloakMesh.mesh = m_CloakPrefab.GetComponent<MeshFilter>().sharedMesh;
        C_CloakMeshC.mesh = m_CloakPrefab.GetComponent<MeshFilter>().sharedMesh;

        // Starts as a zero-size box at the cloak's position and grows to include the parent mesh's
        // bounds.
        Bounds Boundingbox = new Bounds(m_CloakGO.transform.position, Vector3.zero);
        Boundingbox.Encapsulate(transform.parent.gameObject.GetComponent<MeshFilter>().sharedMesh.bounds);
        Debug.Log("Bounds: " + Boundingbox.size);
        // A bounds size of (4, 2, 6) gives a scale of (8, 2, 9) and an offset of 3 back along z.
        m_CloakGO.transform.localScale        = new Vector3(Boundingbox.size.x * 2, Boundingbox.size.y, Boundingbox.size.z * 1.5f);
        Vector3 offset                        = new Vector3(0f, 0f, Boundingbox.size.z * .5f);
        m_CloakGO.transform.position          = transform.parent.transform.position - offset;
        m_CloakGO.transform.parent            = transform.parent.transform;
        // _Cutoff 1 and zero distortion are the values RaiseCloak starts from.
        C_CloakMeshR.renderer.materials[0].SetFloat("_Cutoff", 1f);
        C_CloakShaderRef.m_Distortion         = 0;
		C_CloakMeshR.renderer.enabled         = false;
        C_CloakMeshC.enabled                  = false;
        Debug.Log("CloakGO_: " + m_CloakGO.transform.position);
	}

    IEnumerator LowerCloak() {
        // Shows the ship's own renderer again before the cloak fades out.
        m_CloakGO.transform.parent.gameObject.GetComponent<MeshRenderer>().enabled = true;
        float Alpha = 0f;
        // Alpha rises 0.2 per second, so the loop takes about 5 s. Past 0.3 (about 1.5 s) the
        // distortion drops 30 per second, clamped at 0. The loop ends early if m_Raised is
        // cleared.
        while (Alpha < 1 && m_Raised) {
            Alpha += 0.2f * Time.deltaTime;
            C_CloakMeshR.renderer.materials[0].SetFloat("_Cutoff", Alpha);
            if (Alpha > 0.3f) {
                C_CloakShaderRef.m_Distortion -= 30 * Time.deltaTime;
            }
            if (C_CloakShaderRef.m_Distortion < 0) {
                C_CloakShaderRef.m_Distortion = 0;
            }
            yield return null;
        }
        C_CloakMeshR.renderer.enabled = false;
        C_CloakMeshC.enabled = false;
        m_Raised = false;
        C_CloakShaderRef.m_Distortion   = 0f;
    }

    IEnumerator RaiseCloak() {
        Debug.Log("Disable Renderer: " + m_CloakGO.transform.parent.gameObject.name);
        C_CloakMeshR.renderer.enabled   = true;
        C_CloakMeshC.enabled            = true;
        C_CloakShaderRef.m_Distortion   = 0f;
        // Fades from the current _Cutoff, which is 1 after CreateCloakMesh, so reaching 0 at 0.5
        // per second takes 2 s. If the cloak is already raised, the loop is skipped.
        float Alpha = C_CloakMeshR.renderer.materials[0].GetFloat("_Cutoff");
        while (Alpha > 0 && !m_Raised) {
            Alpha -= 0.5f * Time.deltaTime;    
            if (Alpha < 0) {
                Alpha = 0.0f;
            }
            C_CloakMeshR.renderer.materials[0].SetFloat("_Cutoff", Alpha);
            yield return null;
        }
        yield return new WaitForSeconds(1);
        // After a 1 s pause, hides the ship's renderer. _Cutoff then climbs back to 1 at 1 per
        // second. Distortion grows 40 per second while Alpha is below 0.7, roughly 28 in total.
        m_CloakGO.transform.parent.gameObject.GetComponent<MeshRenderer>().enabled = false;
        while (Alpha < 1f) {
            Alpha += 1f * Time.deltaTime;
            if (Alpha < 0.7f) {
                C_CloakShaderRef.m_Distortion += 40 * Time.deltaTime;
            }
            C_CloakMeshR.renderer.materials[0].SetFloat("_Cutoff", Alpha);
            yield return null;
        }
        m_Raised = true;
    }
}
