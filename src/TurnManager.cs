using Enums;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Keeps whose turn it is, on the host: Black moves first, and the turn passes once the moved
/// piece has landed.
/// </summary>
public class TurnManager : NetworkBehaviour {
  
  private Colour turn = Colour.Black;
  private CheckerPiece selectedPiece;
  private CheckerPiece movingPiece;
  
  /// <summary>
  /// A tap by a player of the given colour; a player alone in the game plays both sides.
  /// </summary>
  public void tap(GameObject tapped, Colour playerColour){
    if(!isServer || movingPiece != null){
      return;
    }
    if(playerColour != turn && FindObjectsOfType<Player>().Length > 1){
      return;
    }
    
    CheckerPiece piece = tapped.GetComponent<CheckerPiece>();
    Cell cell = tapped.GetComponent<Cell>();
    if(piece != null && piece.TeamColour == turn){
      selectedPiece = piece;
      piece.selectPiece();
    }
    else if(cell != null && selectedPiece != null && cell.CurrentMovementType == Cell.MovementType.Valid){
      GridGenerator gridGenerator = FindObjectOfType<GridGenerator>();
      for(int x = 0; x < gridGenerator.CellPositions.GetLength(0); x++){
        for(int y = 0; y < gridGenerator.CellPositions.GetLength(1); y++){
          if(gridGenerator.CellPositions[x, y] == cell){
            selectedPiece.deselectPiece();
            selectedPiece.setNewPosition(x, y);
          }
        }
      }
      movingPiece = selectedPiece;
      selectedPiece = null;
    }
  }
  
  private void Update(){
    if(movingPiece == null || movingPiece.IsMoving){
      return;
    }
    
    movingPiece = null;
    turn = turn == Colour.Black ? Colour.White : Colour.Black;
    foreach(InGameUI inGameUI in FindObjectsOfType<InGameUI>()){
      inGameUI.setTurn(turn);
    }
    foreach(CheckerPiece piece in FindObjectsOfType<CheckerPiece>()){
      piece.setSelectableState(piece.TeamColour == turn);
    }
  }
}
