using Enums;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// The player object's part in play: the host's own player is Black and a player who joins is
/// White; the local player's taps on the board go to the turn manager on the host.
/// </summary>
public class Player : NetworkBehaviour {
  
  public Colour PlayerColour {
    // The host's player is local on the host and remote on a client.
    get { return isLocalPlayer == isServer ? Colour.Black : Colour.White; }
  }
  
  public override void OnStartLocalPlayer(){
    base.OnStartLocalPlayer();
    GetComponent<FinishGameUI>().setClientColour(PlayerColour);
    GetComponent<InGameUI>().initialiseText("Black's turn", "White's turn");
  }
  
  private void Update(){
    if(!isLocalPlayer || !Input.GetMouseButtonDown(0)){
      return;
    }
    
    RaycastHit hit;
    if(Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit)){
      Cmd_tap(hit.collider.gameObject);
    }
  }
  
  [Command]
  private void Cmd_tap(GameObject tapped){
    FindObjectOfType<TurnManager>().tap(tapped, PlayerColour);
  }
}
