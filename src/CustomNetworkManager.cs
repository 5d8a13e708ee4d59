using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Starts the games from the menu and finds matches on the LAN; lives across scenes with its
/// CustomNetworkDiscovery.
/// </summary>
public class CustomNetworkManager : NetworkManager {
  
  public enum ThreadStatus { Off, Listen, Broadcast }
  
  /// <summary>
  /// Off while this device only listens through the network thread, Broadcast while it hosts.
  /// </summary>
  public ThreadStatus CurrentStatus { get; private set; }
  
  /// <summary>
  /// The Android plugin that listens for broadcasts; each entry it keeps is "name|address|port".
  /// </summary>
  public AndroidJavaObject NetworkThread { get; private set; }
  
  private void Start(){
    NetworkThread = new AndroidJavaObject("NetworkThread", GetComponent<CustomNetworkDiscovery>().broadcastPort);
  }
  
  public void hostSinglePlayerGame(){
    StartHost();
  }
  
  /// <summary>
  /// Broadcast hosts a match under the name; Listen stops a broadcast and listens again.
  /// </summary>
  public void setDiscoveryStatus(ThreadStatus status, string name){
    CustomNetworkDiscovery networkDiscovery = GetComponent<CustomNetworkDiscovery>();
    if(status == ThreadStatus.Broadcast){
      StartHost();
      networkDiscovery.broadcastData = name + "|" + networkPort;
      networkDiscovery.Initialize();
      networkDiscovery.StartAsServer();
      CurrentStatus = ThreadStatus.Broadcast;
      return;
    }
    
    if(networkDiscovery.running){
      networkDiscovery.StopBroadcast();
    }
    NetworkThread.Call("refresh");
    CurrentStatus = ThreadStatus.Off;
  }
  
  /// <summary>
  /// Joins the match at that index of the network thread's list.
  /// </summary>
  public void joinGame(int matchId){
    string[] server = NetworkThread.Call<string[]>("getReceivedBroadcasts")[matchId].Split('|');
    networkAddress = server[1];
    networkPort = int.Parse(server[2]);
    StartClient();
  }
}
