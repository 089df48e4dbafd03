/*
 * Real INetworkManager shell that starts disconnected and creates its own persistent coroutine
 * host. Connect and Disconnect log an error when the state makes the call redundant.
 */
using UnityEngine;
using System.Collections.Generic;
using Utils;


namespace Network {

public class NetworkManager : INetworkManager {

    public static MonoBehaviour coroutiner = null;
    
    public bool isConnected { get; protected set; }

    public NetworkManager() {
        isConnected = false;

        GameObject go = new GameObject("NetworkManager");
        // Shares ComponentCoroutiner with the mock, so the host survives scene loads.
        coroutiner = go.AddComponent<ComponentCoroutiner>();
    }

    public bool Connect() {
        if (isConnected) {
            WDLogger.LogError("ERROR : Already connected.");
            return false;
        }


        // Returns false on this path as well, and isConnected stays false.
        return false;
    }

    public bool Disconnect() {
        if (!isConnected) {
            WDLogger.LogError("ERROR : Not connected.");
            return false;
        }


        return false;
    }

    public void PostCommand(string cmd, Dictionary<string, object> data, Callback cb) {
        
    }
}

}
