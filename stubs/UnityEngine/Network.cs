// A stand-in for Unity's engine: its old built-in networking, in this process. The host sets the
// server flag and each view's isMine and viewID; the owner's view writes and the others read.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
public static class Network {
	public static bool isServer;

	/// <summary>
	/// Each view that isMine writes; every other view with its viewID reads what it wrote.
	/// </summary>
	internal static void Serialize() {
		var views = Engine.Components<NetworkView>().Where(v => v.woken && v.enabled).ToArray();
		foreach (var writer in views.Where(v => v.isMine)) {
			var stream = new BitStream { isWriting = true };
			Send(writer, stream);
			foreach (var reader in views.Where(v => !v.isMine && v.viewID == writer.viewID)) {
				Send(reader, new BitStream { values = new Queue<Vector3>(stream.values) });
			}
		}
	}
	static void Send(NetworkView view, BitStream stream) {
		foreach (var behaviour in view.gameObject.components.OfType<MonoBehaviour>().ToArray()) {
			Engine.Invoke(behaviour, "OnSerializeNetworkView", stream, new NetworkMessageInfo());
		}
	}
}

public class NetworkView : Behaviour {
	public bool isMine;
	public int viewID;
}
public struct NetworkMessageInfo {}
public class BitStream {
	internal Queue<Vector3> values = new Queue<Vector3>();
	public bool isWriting { get; internal set; }
	public void Serialize(ref Vector3 value) {
		if (isWriting) values.Enqueue(value);
		else value = values.Dequeue();
	}
}
}
