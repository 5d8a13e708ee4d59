// Stand-in for Unity's UNet (UnityEngine.Networking), in host mode in one process with no transport
// between processes: a Command or ClientRpc runs at once on the object, as it does on a host.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityHost;

namespace UnityEngine.Networking {
  [AttributeUsage(AttributeTargets.Method)]
  public sealed class CommandAttribute : Attribute { }

  [AttributeUsage(AttributeTargets.Method)]
  public sealed class ClientRpcAttribute : Attribute { }

  [AttributeUsage(AttributeTargets.Field)]
  public sealed class SyncVarAttribute : Attribute { }

  /// <summary>
  /// Connection 0 is the host's own local client.
  /// </summary>
  public class NetworkConnection {
    public int connectionId;
  }

  public class NetworkBehaviour : MonoBehaviour {
    public bool isServer {
      get { return NetworkServer.active; }
    }

    public bool isLocalPlayer { get; internal set; }

    public NetworkConnection connectionToClient { get; internal set; }

    public virtual void OnStartServer() { }

    public virtual void OnStartLocalPlayer() { }
  }

  public static class NetworkServer {
    public static bool active { get; internal set; }
    internal static readonly List<GameObject> players = new List<GameObject>();

    public static void Spawn(GameObject obj) {
      foreach (NetworkBehaviour behaviour in obj.GetComponents<NetworkBehaviour>()) {
        behaviour.OnStartServer();
      }
    }

    public static void Destroy(GameObject obj) {
      Object.Destroy(obj);
    }

    /// <summary>
    /// Drops every connection but the host's own, with its player.
    /// </summary>
    public static void DisconnectAll() {
      foreach (GameObject player in players.Where(p => p.GetComponent<NetworkBehaviour>().connectionToClient.connectionId != 0).ToArray()) {
        Object.Destroy(player);
        players.Remove(player);
      }
    }

    public static bool AddPlayerForConnection(NetworkConnection conn, GameObject player, short playerControllerId) {
      players.Add(player);
      NetworkBehaviour[] behaviours = player.GetComponents<NetworkBehaviour>();
      foreach (NetworkBehaviour behaviour in behaviours) {
        behaviour.connectionToClient = conn;
        behaviour.isLocalPlayer = conn.connectionId == 0;
      }
      Spawn(player);
      foreach (NetworkBehaviour behaviour in behaviours.Where(b => b.isLocalPlayer)) {
        behaviour.OnStartLocalPlayer();
      }
      return true;
    }
  }

  /// <summary>
  /// Its object lives across scenes.
  /// </summary>
  public class NetworkManager : MonoBehaviour {
    public string networkAddress = "localhost";
    public int networkPort = 7777;
    public GameObject playerPrefab;
    public string onlineScene;
    public string offlineScene;

    private void Awake() {
      DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Starts the server and the local client, loads onlineScene, then adds the local player.
    /// </summary>
    public void StartHost() {
      NetworkServer.active = true;
      Engine.LoadScene(Engine.SceneIndex(onlineScene), () => OnServerAddPlayer(new NetworkConnection(), 0));
    }

    public virtual void OnServerAddPlayer(NetworkConnection conn, short playerControllerId) {
      NetworkServer.AddPlayerForConnection(conn, Instantiate(playerPrefab, Vector3.zero, Quaternion.identity), playerControllerId);
    }

    public void StopHost() {
      foreach (GameObject player in NetworkServer.players) {
        Destroy(player);
      }
      NetworkServer.players.Clear();
      NetworkServer.active = false;
      Engine.LoadScene(Engine.SceneIndex(offlineScene), null);
    }

    /// <summary>
    /// No transport reaches another process: this logs the server that it would reach.
    /// </summary>
    public void StartClient() {
      Debug.Log("StartClient: connecting to " + networkAddress + ":" + networkPort);
    }
  }

  /// <summary>
  /// Broadcasts go to the loopback address, which stands in for the LAN.
  /// </summary>
  public class NetworkDiscovery : MonoBehaviour {
    public int broadcastPort = 47777;
    public string broadcastData = "HELLO";
    public int broadcastInterval = 1000;
    private UdpClient client;
    private Timer timer;

    public bool running { get; private set; }

    public bool Initialize() {
      client = new UdpClient();
      return true;
    }

    /// <summary>
    /// Sends broadcastData as UTF-8 every broadcastInterval milliseconds.
    /// </summary>
    public bool StartAsServer() {
      byte[] data = Encoding.UTF8.GetBytes(broadcastData);
      IPEndPoint lan = new IPEndPoint(IPAddress.Loopback, broadcastPort);
      timer = new Timer(state => client.Send(data, data.Length, lan), null, 0, broadcastInterval);
      running = true;
      return true;
    }

    public void StopBroadcast() {
      timer.Dispose();
      running = false;
    }
  }
}
