// Stands in for Photon Unity Networking (PUN), which no registry serves: in-process, one World a client.
// Every PhotonView in every world is one client's copy; views with the same viewID are copies of one object.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public enum PhotonTargets { OthersBuffered }

public enum ViewSynchronization { ReliableDeltaCompressed }

public class PhotonMessageInfo { }

public class PhotonStream {
	internal List<object> m_Data;
	int m_Read;
	public bool isWriting;
	public void SendNext(object obj) { m_Data.Add(obj); }
	public object ReceiveNext() { return m_Data[m_Read++]; }
}

public static class PhotonNetwork {
	static int s_LastViewID = 1000;
	public static int AllocateViewID() { return ++s_LastViewID; }
}

public static class PhotonExtensions {
	public static PhotonView GetPhotonView(this GameObject go) { return go.GetComponent<PhotonView>(); }
}

public class PhotonView : MonoBehaviour {
	class Call {
		public PhotonView sender;
		public int viewID;
		public string methodName;
		public object[] args;
	}
	static List<PhotonView> s_Views = new List<PhotonView>();
	static List<Call> s_Calls = new List<Call>();
	static Dictionary<int, List<object>> s_Written = new Dictionary<int, List<object>>();

	public int viewID;
	public Component observed;
	public ViewSynchronization synchronization;
	HashSet<Call> m_Received;

	void Awake() {
		s_Views.Add(this);
		m_Received = new HashSet<Call>();
	}

	// Kept for every other copy, now or made later; a view with no id reaches nobody.
	public void RPC(string methodName, PhotonTargets target, params object[] parameters) {
		if (viewID != 0) { s_Calls.Add(new Call { sender = this, viewID = viewID, methodName = methodName, args = parameters }); }
	}

	void Update() {
		s_Calls.RemoveAll(c => c.sender == null);
		foreach (Call call in s_Calls.ToArray()) {
			if (call.viewID != viewID || call.sender == this || !m_Received.Add(call)) { continue; }
			foreach (MonoBehaviour mb in GetComponentsInChildren<MonoBehaviour>()) {
				MethodInfo m = mb.GetType().GetMethod(call.methodName);
				if (m != null && m.IsDefined(typeof(RPC))) { m.Invoke(mb, call.args); }
			}
		}
		if (observed == null) { return; }
		s_Views.RemoveAll(v => v == null);
		PhotonStream stream = new PhotonStream { isWriting = s_Views.Find(v => v.viewID == viewID) == this, m_Data = new List<object>() };
		if (!stream.isWriting && !s_Written.TryGetValue(viewID, out stream.m_Data)) { return; }
		observed.GetType().GetMethod("OnPhotonSerializeView", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
			.Invoke(observed, new object[] { stream, new PhotonMessageInfo() });
		if (stream.isWriting) { s_Written[viewID] = stream.m_Data; }
	}
}
