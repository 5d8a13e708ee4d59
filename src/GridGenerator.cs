using Enums;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Builds the 8 x 8 board on the server, one world unit a square from its own position.
/// </summary>
public class GridGenerator : NetworkBehaviour {
  
  [SerializeField]
  private Cell cell;
  
  private Cell[,] cellPositions = new Cell[8, 8];
  
  public Cell[,] CellPositions {
    get { return cellPositions; }
  }
  
  public override void OnStartServer(){
    for(int x = 0; x < cellPositions.GetLength(0); x++){
      for(int y = 0; y < cellPositions.GetLength(1); y++){
        GameObject square = Instantiate(cell.gameObject, transform.position + new Vector3(x, y, 0), Quaternion.identity);
        NetworkServer.Spawn(square);
        cellPositions[x, y] = square.GetComponent<Cell>();
        // A square with x + y even is dark and playable.
        cellPositions[x, y].CurrentColour = (x + y) % 2 == 0 ? Colour.Nothing : Colour.White;
      }
    }
  }
  
  public bool withinGridBounds(int x, int y){
    return x >= 0 && y >= 0 && x < cellPositions.GetLength(0) && y < cellPositions.GetLength(1);
  }
}
