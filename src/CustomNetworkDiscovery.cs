using UnityEngine.Networking;

/// <summary>
/// Broadcasts a hosted match, on the network manager's object.
/// </summary>
public class CustomNetworkDiscovery : NetworkDiscovery {
}
