using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Starts the games from the menu; lives across scenes with its CustomNetworkDiscovery.
/// </summary>
public class CustomNetworkManager : NetworkManager {
  
  public enum ThreadStatus { Off, Listen, Broadcast }
  
  public ThreadStatus CurrentStatus { get; private set; }
  
  public AndroidJavaObject NetworkThread { get; private set; }
  
  public void hostSinglePlayerGame(){
    StartHost();
  }
  
  public void setDiscoveryStatus(ThreadStatus status, string name){
  }
  
  public void joinGame(int matchId){
  }
}
