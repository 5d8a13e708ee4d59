using Enums;
using UnityEngine;
using UnityEngine.Networking;

public class CheckerPieceSpawner : NetworkBehaviour
{
    #region Fields

    /// <summary>
    /// Private Fields
    /// </summary>
    #region Private Fields
    private GridGenerator gridGenerator;
    #endregion

    /// <summary>
    /// Serialized Fields
    /// </summary>
    #region Serialized Fields
    [SerializeField] private CheckerPiece whitePiece;
    [SerializeField] private CheckerPiece blackPiece;
    #endregion

    #endregion

    /// <summary>
    /// Run code once on the demand of a server before the first frame.
    /// </summary>
    void Start()
    {
        // Check if the client is a server. This prevents errors getting thrown on the client with the below statements.
        if (!isServer) { return; }

        // Grab reference to the grid generator..
        gridGenerator = FindObjectOfType<GridGenerator>();

        // Spawn the black and white piece(s).
        spawnPiece(0, blackPiece);
        // White fills the last three rows, y = H-3 to H-1, where H is the row count. With 8 rows
        // that is rows 5 to 7. The grid needs at least six rows for the two bands not to overlap.
        spawnPiece(gridGenerator.CellPositions.GetLength(1) - 3, whitePiece);
    }

    /// <summary>
    /// Spawn in a piece.
    /// </summary>
    /// <param name="startPos">Where the piece should be spawned on the Y axis, Black usually starts at 0, whereas, White usually starts with a Y value of [row count] - 3.</param>
    /// <param name="piece">Which piece is being spawned, this is typically to be Black or White.</param>
    private void spawnPiece(int startPos, CheckerPiece piece)
    {
        //Loop for three rows of the grid network, checking along the way whether or not they are allowed to have a piece spawn in them.
        for (int y = startPos; y < startPos + 3; y++)
        {
            //Loop through the X axis of the grid.
            for (int x = 0; x < gridGenerator.CellPositions.GetLength(0); x++)
            {
                //Record the current grid item.
                Cell currentCell = gridGenerator.CellPositions[x, y];

                //Check if the nothing flag is set.
                if (currentCell.CurrentColour == Colour.Nothing)
                {
                    //Signify that the location is occupied by the given team that called this function.
                    currentCell.OccupiedStatus = piece.TeamColour;

                    //Spawn in one of the pieces local to the given cell.
                    GameObject pieceToSpawn = Instantiate(piece.gameObject, currentCell.transform.position, Quaternion.identity);
                    // setStartPosition runs after Spawn but before the piece's Start, so the
                    // piece's validation sees this cell. It is set on the host copy only.
                    NetworkServer.Spawn(pieceToSpawn);
                    pieceToSpawn.GetComponent<CheckerPiece>().setStartPosition(x, y);

                    //Print the position to the concole.
                    print(pieceToSpawn.transform.position);
                }
            }
        }
    }
}
