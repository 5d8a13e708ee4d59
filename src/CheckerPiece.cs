using Enums;
using Structs;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// MovePosition in moveToNewPosition needs this Rigidbody, so it must stay on the prefab.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class CheckerPiece : NetworkBehaviour
{
    #region Fields
    /// <summary>
    /// Component Fields
    /// </summary>
    #region Component Fields
    private Rigidbody rb;
    #endregion

    /// <summary>
    /// Booleans representing status checking
    /// </summary>
    #region State Bools
    private bool isMoving;
    private bool isSelectable = true;
    private bool isKing;
    private bool canKill;
    /// <summary>
    /// Stays true until a selection finds at least one legal move for this piece.
    /// </summary>
    private bool isStuck = true;
    #endregion

    /// <summary>
    /// Position checking items
    /// </summary>
    #region Positional Items

    private float distanceTravelled;
    /// <summary>
    /// Both stay at (0,0) until the spawner calls setStartPosition. That call comes before Start,
    /// so validation checks the real cell.
    /// </summary>
    private Position newPosition = new Position(0, 0);
    private Position startingPosition = new Position(0, 0);

    #endregion

    /// <summary>
    /// References
    /// </summary>
    #region References

    private GridGenerator gridGenerator;
    private ScoreManager scoreManager;

    #endregion

    /// <summary>
    /// Serialised Fields
    /// </summary>
    #region Serialized Fields
    [SerializeField] private Colour teamColour;
    [SerializeField]
    private float moveSpeed = 1;
    #endregion
    #endregion

    #region Properties

    /// <summary>
    /// Return known Colour values.
    /// </summary>
    public Colour TeamColour
    {
        get
        {
            return teamColour;
        }
    }

    /// <summary>
    /// Return is moving status.
    /// </summary>
    public bool IsMoving
    {
        get
        {
            return isMoving;
        }
    }

    /// <summary>
    /// Return is killable status.
    /// </summary>
    public bool CanKill
    {
        get
        {
            return canKill;
        }
    }

    /// <summary>
    /// Return selectable status.
    /// </summary>
    public bool IsSelectable
    {
        get
        {
            return isSelectable;
        }
    }

    /// <summary>
    /// Return if a piece is kinged.
    /// </summary>
    public bool IsKing
    {
        get
        {
            return isKing;
        }
    }

    /// <summary>
    /// Return stuck status.
    /// </summary>
    public bool IsStuck
    {
        get
        {
            return isStuck;
        }
    }

    #endregion

    /// <summary>
    /// Only the host gets references and a Rigidbody. Movement, selection and capture all run there
    /// alone.
    /// </summary>
    private void Start()
    {
        // Check if the client is a server. This prevents errors getting thrown on the client with the below statements.
        if (!isServer) { return; }

        // Pre-assertain check.
        if (!validation()) { return; }

        // Set references.
        rb = GetComponent<Rigidbody>();
    }

    private void FixedUpdate()
    {
        // Check if the client is a server obejct. This prevents errors getting thrown on the client.
        if (!isServer) { return; }

        // Check if the piece is meant to be moving. If so, handle the movement over time.
        if (isMoving)
        {
            // Runs once per physics step, so move speed depends on the fixed timestep and not on
            // frame rate.
            moveToNewPosition();
        }
    }

    /// <summary>
    /// Select a piece, clearing its movement options and then building them for this piece selection state.
    /// </summary>
    public void selectPiece(bool serverOnly = false)
    {
        // Clear the grid of potential moves.
        for (int x = 0; gridGenerator.withinGridBounds(x, 0); x++)
        {
            // Width and height come from walking row 0 and column 0 until withinGridBounds fails,
            // so the grid must be rectangular.
            for (int y = 0; gridGenerator.withinGridBounds(0, y); y++)
            {
                gridGenerator.CellPositions[x, y].setMovementType(Cell.MovementType.Invalid, serverOnly);
            }
        }

        // Set the current position.
        gridGenerator.CellPositions[newPosition.x, newPosition.y].setMovementType(Cell.MovementType.Current, serverOnly);

        // Every checkCells call that finds a free or jump cell clears this. If none do, the piece
        // stays stuck.
        isStuck = true;

        // Check Up-Right.
        checkCells(newPosition.x + 1, newPosition.y + 1, Colour.Black, serverOnly);

        // Check Up-Left.
        checkCells(newPosition.x - 1, newPosition.y + 1, Colour.Black, serverOnly);

        // Check Down-Right.
        checkCells(newPosition.x + 1, newPosition.y - 1, Colour.White, serverOnly);

        // Check Down-Left.
        checkCells(newPosition.x - 1, newPosition.y - 1, Colour.White, serverOnly);
    }

    /// <summary>
    /// Deselects the piece, clearing the potential options.
    /// </summary>
    public void deselectPiece()
    {
        // Clear the grid of potential moves.
        for (int x = 0; gridGenerator.withinGridBounds(x, 0); x++)
        {
            for (int y = 0; gridGenerator.withinGridBounds(0, y); y++)
            {
                // Sets the host's colour directly and sends the same colour to clients. Movement
                // types are left as they are.
                gridGenerator.CellPositions[x, y].GetComponent<SpriteRenderer>().color = Color.white;
                gridGenerator.CellPositions[x, y].Rpc_colourCell(Color.white);
            }
        }
    }

    /// <summary>
    /// Set the new position for the given piece in terms of cells.
    /// </summary>
    /// <param name="cellPosX">The cell's position on the X axis.</param>
    /// <param name="cellPosY">The cell's position on the Y axis.</param>
    public void setNewPosition(int cellPosX, int cellPosY)
    {
        // After a landing, newPosition and startingPosition are the same cell, so this records the
        // cell being left.
        startingPosition = new Position(newPosition.x, newPosition.y);
        newPosition = new Position(cellPosX, cellPosY);
        isMoving = true;
    }

    /// <summary>
    /// Applies rigidbody movement to this object to the new position.
    /// </summary>
    private void moveToNewPosition()
    {
        Vector3 targetPosition = Vector3.Lerp(gridGenerator.CellPositions[startingPosition.x, startingPosition.y].transform.position,
            gridGenerator.CellPositions[newPosition.x, newPosition.y].transform.position,
            distanceTravelled);

        // Lerp clamps t at 1, so once distanceTravelled passes 1 the target stays on the
        // destination cell. With moveSpeed 1 that takes 100 physics steps, or 2 s at 50 steps per
        // second.
        distanceTravelled += 0.01f * moveSpeed;

        //Move based on rigidbody to conform to a nice curve :)
        rb.MovePosition(targetPosition);

        //If the object has reached the destination.
        if (transform.position == gridGenerator.CellPositions[newPosition.x, newPosition.y].transform.position)
        {
            //No longer moving
            isMoving = false;

            //Check if reached the end of the row.
            if (newPosition.y == (gridGenerator.CellPositions.GetLength(1) - 1) && teamColour == Colour.Black && !isKing ||
                newPosition.y == 0 && teamColour == Colour.White && !isKing)
            {
                isKing = true;
                // The child at index 1 is shown as the crown here and in Rpc_showCrown, so the
                // prefab must keep it at that index.
                transform.GetChild(1).gameObject.SetActive(true);
                Rpc_showCrown();
            }

            //Set the previous cell just landed on to false, as the piece is no longer there.
            gridGenerator.CellPositions[startingPosition.x, startingPosition.y].OccupiedStatus = Colour.Nothing;

            startingPosition = new Position(newPosition.x, newPosition.y);

            //Set this cell to true as it has been landed on!
            gridGenerator.CellPositions[startingPosition.x, startingPosition.y].OccupiedStatus = teamColour;

            // Resets the Lerp so the next setNewPosition starts from t = 0.
            distanceTravelled = 0;
        }
    }

    [ClientRpc]
    private void Rpc_showCrown()
    {
        transform.GetChild(1).gameObject.SetActive(true);
    }

    /// <summary>
    /// Sets a new selectable state and visually updates it.
    /// </summary>
    /// <param name="isSelectable">Select or deslect.</param>
    public void setSelectableState(bool isSelectable)
    {
        this.isSelectable = isSelectable;
        // Clears canKill. selectPiece never clears it, so it carries over between selections until
        // this runs.
        canKill = false;

        // Update colours if the object is selectable or not.
        if (isSelectable)
        {
            GetComponent<Renderer>().material.color = Color.cyan;
            Rpc_colourSelectableStatus(Color.cyan);
        }
        else
        {
            GetComponent<Renderer>().material.color = Color.red;
            Rpc_colourSelectableStatus(Color.red);
        }
    }

    [ClientRpc]
    private void Rpc_colourSelectableStatus(Color colour)
    {
        GetComponent<Renderer>().material.color = colour;
    }

    private void checkCells(int xPos, int yPos, Colour colourToCheck, bool serverOnly = false)
    {
        // Make sure the coordinates being checked are within the bounds.
        if (gridGenerator.withinGridBounds(xPos, yPos))
        {
            // Check if the correct team is being checked.
            if (teamColour == colourToCheck || isKing)
            {
                // Check if the target position is empty.
                if (gridGenerator.CellPositions[xPos, yPos].OccupiedStatus == Colour.Nothing)
                {
                    // Plain moves are skipped once a jump has set canKill; the first jump clears
                    // those marked in directions checked earlier.
                    if (!canKill)
                    {
                        // Set the cell to be selectable.
                        gridGenerator.CellPositions[xPos, yPos].setMovementType(Cell.MovementType.Valid, serverOnly);

                        // Set the status of the piece to be not stuck.
                        isStuck = false;
                    }
                }
                else if (gridGenerator.CellPositions[xPos, yPos].OccupiedStatus != teamColour)
                {
                    // The landing cell beyond the opponent. From (2,2) over (3,3): landingX =
                    // (3-2)*2+2 = 4 and landingY = (3-2)*2+2 = 4, so the piece lands on (4,4).
                    int landingX = ((xPos - newPosition.x) * 2) + newPosition.x;
                    print(xPos + " " + landingX);
                    int landingY = ((yPos - newPosition.y) * 2) + newPosition.y;

                    if (gridGenerator.withinGridBounds(landingX, landingY) && gridGenerator.CellPositions[landingX, landingY].OccupiedStatus == Colour.Nothing)
                    {
                        // A capture is forced: plain moves marked before the first jump go.
                        for (int x = 0; !canKill && gridGenerator.withinGridBounds(x, 0); x++)
                        {
                            for (int y = 0; gridGenerator.withinGridBounds(0, y); y++)
                            {
                                if (gridGenerator.CellPositions[x, y].CurrentMovementType == Cell.MovementType.Valid)
                                {
                                    gridGenerator.CellPositions[x, y].setMovementType(Cell.MovementType.Invalid, serverOnly);
                                }
                            }
                        }

                        //Set the cell to be selectable.
                        gridGenerator.CellPositions[landingX, landingY].setMovementType(Cell.MovementType.Valid, serverOnly);

                        //Set the status of the piece.
                        isStuck = false;
                        canKill = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// startingPosition is the current cell for a piece at rest, so this frees the square it sits
    /// on.
    /// </summary>
    public void die()
    {
        //Once a foe has killed this object, set the prior cell position to empty and then destroy the game object.
        gridGenerator.CellPositions[startingPosition.x, startingPosition.y].OccupiedStatus = Colour.Nothing;

        NetworkServer.Destroy(gameObject);
        Destroy(gameObject);
    }

    /// <summary>
    /// Sets the starting position. For setting initial quickly.
    /// </summary>
    /// <param name="x">Starting X Position.</param>
    /// <param name="y">Starting Y Position.</param>
    public void setStartPosition(int x, int y)
    {
        startingPosition = new Position(x, y);
        newPosition = new Position(x, y);
    }

    /// <summary>
    /// Does all the validation on the object.
    /// </summary>
    /// <returns>Is the script successfully asserted?</returns>
    private bool validation()
    {
        // Get references.
        gridGenerator = FindObjectOfType<GridGenerator>();
        scoreManager = FindObjectOfType<ScoreManager>();

        // Check if the grid generator hasn't been found.
        if (gridGenerator == null)
        {
            Debug.LogError("Grid Generator has not been assigned!");
            return false;
        }

        // Ensure the start position is not outside of the grid array.
        if (!gridGenerator.withinGridBounds(startingPosition.x, startingPosition.y))
        {
            Debug.LogError("Starting position outside grid bounds!");
            return false;
        }

        return true;
    }

    private void OnTriggerEnter(Collider other)
    {
        // Captures happen by contact. Any CheckerPiece this one touches while moving on the host
        // is destroyed and scores for this team.
        if (isMoving && isServer)
        {
            CheckerPiece otherPiece = other.gameObject.GetComponent<CheckerPiece>();

            if (otherPiece != null)
            {
                otherPiece.die();

                scoreManager.setScore(teamColour);
            }
        }
    }
}
