/*
 * Builds block-based spaceships and shares them over Photon. SaveShip records each block's local
 * pose and type into a list held on this component. LoadShip rebuilds a ship from that list.
 * NetworkCreateSelf turns the rebuilt ship into the camera-followed, input-driven local player,
 * sets up radar, and sends the list as XML in a buffered RPC. Each receiver rebuilds the ship in
 * NetworkReceiveShip through NetworkCreateShip and attaches the sender's view ID, so SaveShip must
 * run before NetworkCreateSelf or an empty ship is built and sent.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System;
using System.Text;

public class ShipHandler : MonoBehaviour {

	/// <summary>
	/// One record per block; public get/set properties let XmlSerializer write and read it.
	/// </summary>
	public class SerializedBlock
	{
		public Vector3 Position{get;set;}
		public Quaternion Rotation{get;set;}
		public BlockTypes BlockType{get;set;}
	}

    PhotonView m_View;


    private GameObject m_SpaceshipCameraPrefab;
    private GameObject m_SpaceshipPrefab;

    private GameObject m_RadGO;

    /// <summary>
    /// Shared by SaveShip, which fills it, and by LoadShip and NetworkCreateSelf, which read it.
    /// </summary>
    List<SerializedBlock> m_SerializedShip = new List<SerializedBlock>();
	void Start () 
    {

        // Keeping this object across scene loads keeps the saved block list available after the
        // scene changes.
        DontDestroyOnLoad(this.gameObject);
        m_SpaceshipCameraPrefab = Resources.Load("Objects/SpaceShipCamera", typeof(GameObject)) as GameObject;
        m_SpaceshipPrefab = Resources.Load("Spaceship", typeof(GameObject)) as GameObject;

        m_View = GetComponent<PhotonView>();
    }

    public bool SaveShip(GameObject go)
    {
        
        // GetComponentsInChildren also includes an AttachableBlock on go itself.
        AttachableBlock[] blocks = go.GetComponentsInChildren<AttachableBlock>();

        m_SerializedShip.Clear();
        foreach (AttachableBlock ab in blocks)
        {
            Debug.Log("SerializedBlock: " + ab.transform.position + " - " + ab.transform.rotation + " - " + ab.GetBlockTypeEnum());
            // Position and rotation are stored relative to the parent; a save replaces the blocks held.
            m_SerializedShip.Add(new SerializedBlock { Position = ab.transform.localPosition, Rotation = ab.transform.localRotation, BlockType = ab.GetBlockTypeEnum() });
            Debug.Log("SerializedShip#: " + m_SerializedShip.Count); 
        }

        return true;
    }

    public GameObject LoadShip()
    {
        // The new object starts at the origin with identity rotation, so a world rotation given at
        // instantiation equals the block's local rotation once it is parented.
        GameObject loadShip = new GameObject("LoadedSpaceship");
        loadShip.AddComponent<Rigidbody>().useGravity =false;
        loadShip.AddComponent<MeshFilter>();
        loadShip.AddComponent<MeshRenderer>();
        CombineMesh cb = loadShip.AddComponent<CombineMesh>();

        loadShip.AddComponent<PassColToChildren>();



        Debug.Log("SerializedShip#: " + m_SerializedShip.Count); 

        foreach (SerializedBlock block in m_SerializedShip)
        {
            Debug.Log("Loading SerializedBlock: " + block.Position + " - " + block.Rotation + " - " + block.BlockType);
            GameObject go = Instantiate(BlockHandler.Instance.GetBlockGO(block.BlockType), Vector3.zero, block.Rotation) as GameObject;
            // Parenting keeps the world pose, and localPosition is set only afterwards, so the
            // saved offset is applied relative to the ship root.
            go.transform.parent = loadShip.transform;
            go.transform.localPosition = block.Position;
        }

        // Runs only after every block is a child, so it sees the full set.
        cb.CreateMesh();

       

        loadShip.AddComponent<HandleInitiateInput>();
        // BroadcastMessage reaches every component on the ship and all its child blocks.
        loadShip.BroadcastMessage("CreateCloakMesh");
        loadShip.BroadcastMessage("CreateShieldMesh");

        return loadShip;
    }
	
	void Update () 
    {
	

	}


    public void NetworkCreateSelf()
    {
        GameObject playerShip = LoadShip();

        PhotonView pv = playerShip.AddComponent<PhotonView>();
        // A fresh ID owned by the local player; the same value is sent in the RPC so remote copies
        // share it.
        pv.viewID = PhotonNetwork.AllocateViewID();
        playerShip.AddComponent<NetworkSyncPosition>();
        pv.observed = playerShip.GetComponent<NetworkSyncPosition>();
        pv.synchronization = ViewSynchronization.ReliableDeltaCompressed;



        // Spawned at the ship's position so the follow camera starts on its target.
        GameObject go = Instantiate(m_SpaceshipCameraPrefab, playerShip.transform.position, Quaternion.identity) as GameObject;

   
        go.GetComponent<SU_CameraFollow>().target = playerShip.transform;
        go.GetComponent<Camera>().enabled = true;

        playerShip.AddComponent<MouseMovement>();
        playerShip.AddComponent<KeyboardMovement>();
        // Needs an object named SpaceCamera in the scene.
        GameObject.Find("SpaceCamera").GetComponent<SU_SpaceSceneCamera>().SetCamera(go.GetComponent<Camera>());
       

        NetworkSpaceshipController nw =playerShip.AddComponent<NetworkSpaceshipController>();
        nw.m_SpaceshipCamera = go;
        



        m_RadGO = Instantiate(Resources.Load("Objects/Radar", typeof(GameObject))) as GameObject;
        m_RadGO.GetComponentInChildren<RadarSystem>().StartMe(playerShip);
        m_RadGO.GetComponentInChildren<RadarSystem>().AddRadarBlip(playerShip, Color.green, 0.2f);
        // Remote ships built earlier carry NetworkMovement from NetworkCreateShip, so they are
        // found here.
        foreach (NetworkMovement remote in FindObjectsOfType(typeof(NetworkMovement))) {
            m_RadGO.GetComponentInChildren<RadarSystem>().AddRadarBlip(remote.gameObject, Color.yellow, 0.1f);
        }

        // Encoding.Default is also used to decode in NetworkReceiveShip, so both sides must agree
        // on it.
        byte[] xmlBytes = Encoding.Default.GetBytes(XmlSupport.SerializeXml(m_SerializedShip));
        // OthersBuffered also delivers the ship to players who join later. The call goes through
        // this handler's view, not the ship's.
        m_View.RPC("NetworkReceiveShip",PhotonTargets.OthersBuffered, new object[] { xmlBytes,pv.viewID}); 

    }

    /// <summary>
    /// Remote counterpart of LoadShip. It adds NetworkMovement and NetworkSyncPosition, which
    /// NetworkReceiveShip then observes, instead of camera and input components.
    /// </summary>
    public GameObject NetworkCreateShip(List<SerializedBlock> Blocks) {
        GameObject loadShip = new GameObject("LoadedSpaceship");
        loadShip.AddComponent<Rigidbody>().useGravity = false;
        loadShip.AddComponent<MeshFilter>();
        loadShip.AddComponent<MeshRenderer>();
        CombineMesh cb = loadShip.AddComponent<CombineMesh>();

       

        loadShip.AddComponent<PassColToChildren>();

        loadShip.AddComponent<NetworkMovement>();
        loadShip.AddComponent<NetworkSyncPosition>();


        Debug.Log("SerializedShip#: " + Blocks.Count);

        foreach (SerializedBlock block in Blocks)
        {
            Debug.Log("Loading SerializedBlock: " + block.Position + " - " + block.Rotation + " - " + block.BlockType);
            GameObject go = Instantiate(BlockHandler.Instance.GetBlockGO(block.BlockType), Vector3.zero, block.Rotation) as GameObject;
            go.transform.parent = loadShip.transform;
            go.transform.localPosition = block.Position;
        }

        cb.CreateMesh();
        loadShip.BroadcastMessage("CreateCloakMesh");
        loadShip.BroadcastMessage("CreateShieldMesh");
        // Remote ships show as smaller yellow blips. The local ship shows as a green blip.
        // A ship received before the player's own radar exists gets its blip in NetworkCreateSelf.
        if (m_RadGO != null) {
            m_RadGO.GetComponentInChildren<RadarSystem>().AddRadarBlip(loadShip, Color.yellow, 0.1f);
        }

        return loadShip;
    }
    public void NetworkSendShip() 
    {

    }


 
    [RPC]
    public void NetworkReceiveShip( byte[] SerializedXML, int ViewID)
    {
        XmlSerializer SerializerObj = new XmlSerializer(typeof(List<SerializedBlock>));
        
        string str = Encoding.Default.GetString(SerializedXML);

        // The reader rejects DTDs and resolves no external resources while parsing the received
        // text.
        XmlReaderSettings settings = new XmlReaderSettings();
        settings.ProhibitDtd = true;
        settings.XmlResolver = null;

        List<SerializedBlock> blocks;
        using (XmlReader reader = XmlReader.Create(new StringReader(str), settings))
        {
            blocks = SerializerObj.Deserialize(reader) as List<SerializedBlock>;
        }



        GameObject playerShip = NetworkCreateShip(blocks);
        PhotonView pv = playerShip.AddComponent<PhotonView>();
        // Using the sender's allocated ID ties this copy to the sender's ship view.
        pv.viewID = ViewID;
        pv.observed = playerShip.GetComponent<NetworkSyncPosition>();
        pv.synchronization = ViewSynchronization.ReliableDeltaCompressed;

        // Offsets the ship by up to 10 units on each axis. For example, a ship at the origin lands
        // somewhere within the cube from -10 to 10.
        playerShip.transform.position += new Vector3(UnityEngine.Random.Range(-10f,10f),UnityEngine.Random.Range(-10f,10f),UnityEngine.Random.Range(-10f,10f));


    }
    

}
