/*
 * In-memory INetworkManager that reports itself connected, with Connect and Disconnect always
 * succeeding. PostCommand wraps the command and data in a Packet and appends it to a list. The
 * constructor creates a persistent GameObject that hosts a per-frame server coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Network {
public class ComponentCoroutiner : MonoBehaviour {

    void Awake() {
        // Keeps the coroutine host alive across scene loads.
        DontDestroyOnLoad(this);
    }
}

public class MockNetworkManager : INetworkManager {

    /// <summary>
    /// Static, so each new manager replaces the host created by the previous one.
    /// </summary>
    public static MonoBehaviour coroutiner = null;

    public bool isConnected { get; protected set; }

    public MockNetworkManager() {
        isConnected = true;

        GameObject go = new GameObject("MockNetworkManager");
        coroutiner = go.AddComponent<ComponentCoroutiner>();

        // 가상 서버 시작한다.
        coroutiner.StartCoroutine(CoroutineVirtualServer());
    }

    public bool Connect() {
        return true;
    }

    public bool Disconnect() {
        return true;
    }

    public void PostCommand(string cmd, Dictionary<string, object> data, Callback cb) {
        // The callback isn't kept; only the command and data are stored.
        var packet = new Packet(cmd, data);
        packets.Add(packet);
    }


    private List<Packet> packets = new List<Packet>();

    private class Packet {
        public string cmd;
        public Dictionary<string, object> data;
        public Packet(string cmd, Dictionary<string, object> data) {
            this.cmd = cmd;
            this.data = data;
        }
    }

    private IEnumerator CoroutineVirtualServer() {
        while (true) {
            yield return null;
        }
    }
}

}
