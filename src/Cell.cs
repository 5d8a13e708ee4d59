using Enums;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// A square of the board; its movement type marks where the selected piece may go.
/// </summary>
[RequireComponent(typeof(SpriteRenderer))]
public class Cell : NetworkBehaviour {
  
  public enum MovementType { Invalid, Current, Valid }
  
  /// <summary>
  /// The colour of the piece on this square; Nothing when it is free.
  /// </summary>
  public Colour OccupiedStatus { get; set; } = Colour.Nothing;
  
  /// <summary>
  /// Nothing on a dark, playable square.
  /// </summary>
  public Colour CurrentColour { get; set; }
  
  public MovementType CurrentMovementType { get; private set; }
  
  public void setMovementType(MovementType type, bool serverOnly = false){
    CurrentMovementType = type;
    if(serverOnly){
      return;
    }
    
    Color colour = Color.white;
    if(type == MovementType.Valid){
      colour = Color.green;
    }
    else if(type == MovementType.Current){
      colour = Color.yellow;
    }
    GetComponent<SpriteRenderer>().color = colour;
    Rpc_colourCell(colour);
  }
  
  [ClientRpc]
  public void Rpc_colourCell(Color colour){
    GetComponent<SpriteRenderer>().color = colour;
  }
}
