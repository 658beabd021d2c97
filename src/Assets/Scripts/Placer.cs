/*
 * Drives the selector for nested 3D tic-tac-toe: 27 small 3x3x3 boards sit in a 3x3x3 grid.
 * boardIndex picks the board and spotIndex the cell, both flattened as depth*9 + column*3 + row. A
 * confirm key records the claim in ClaimManager, re-solves every board with solve3d, then solves
 * boardsWon for the overall winner. The claimed cell then decides the next board.
 */
using TMPro;
using UnityEngine;

public class Placer : MonoBehaviour
{
    /// <summary>
    /// Maps a flattened index to an offset with x = row, y = depth and z = column; e.g. index 5
    /// gives (2,0,1). The table is used for both the cell and, scaled by 4, the board.
    /// </summary>
    Vector3[] spots = {
        Vector3.zero,    new Vector3(1,0,0), new Vector3(2,0,0),
        new Vector3(0,0,1), new Vector3(1,0,1), new Vector3(2,0,1),
        new Vector3(0,0,2), new Vector3(1,0,2), new Vector3(2,0,2),

        new Vector3(0,1,0), new Vector3(1,1,0), new Vector3(2,1,0),
        new Vector3(0,1,1), Vector3.one      , new Vector3(2,1,1),
        new Vector3(0,1,2), new Vector3(1,1,2), new Vector3(2,1,2),

        new Vector3(0,2,0), new Vector3(1,2,0), new Vector3(2,2,0),
        new Vector3(0,2,1), new Vector3(1,2,1), new Vector3(2,2,1),
        new Vector3(0,2,2), new Vector3(1,2,2), new Vector3(2,2,2) };

    [System.NonSerialized] public int boardIndex = 0;
    [System.NonSerialized] public int spotIndex = 0;
    /// <summary>
    /// Per small board: 0 unwon, 1 red, 2 blue. Indexed [depth, column, row] and rebuilt after
    /// every claim.
    /// </summary>
    public int[,,] boardsWon = new int[3, 3, 3];

    GameObject claimsParent;
    MaterialSwapper matSwap;

    [SerializeField] GameObject redCube;
    [SerializeField] GameObject blueCube;
    /// <summary>
    /// Serialized for display only; Update overwrites it every frame.
    /// </summary>
    [SerializeField] bool selectedClaimed;
    [SerializeField] TextMeshProUGUI textMesh;
    private void Awake()
    {
        // Resets ClaimManager's claim flags and destroys any existing claim pieces.
        ClaimManager.initialize();
        claimsParent = GameObject.FindGameObjectWithTag("ClaimParent");
        matSwap = GameObject.FindGameObjectWithTag("Board").GetComponent<MaterialSwapper>();
    }

    void Update()
    {
        if (!ModeManager.Viewing)
        {
            // q/e step by ±9 (a layer), w/s by ±3, a/d by ±1. The guards only keep spotIndex in
            // 0..26, so a step can carry into the next row or layer; e.g. d at 2 gives 3, the cell
            // at (0,0,1).
            if (Input.GetKeyDown("q") && spotIndex >= 9)
                spotIndex -= 9;
            if (Input.GetKeyDown("w") && spotIndex <= 23)
                spotIndex += 3;
            if (Input.GetKeyDown("e") && spotIndex <= 17)
                spotIndex += 9;

            if (Input.GetKeyDown("a") && spotIndex >= 1)
                spotIndex--;
            if (Input.GetKeyDown("s") && spotIndex >= 3)
                spotIndex -= 3;
            if (Input.GetKeyDown("d") && spotIndex <= 25)
                spotIndex++;

            if (ClaimManager.PlaceAny)
            {
                // The same moves apply to boardIndex on u/i/o/j/k/l, but only while PlaceAny is
                // set.
                if (Input.GetKeyDown("u") && boardIndex >= 9)
                    boardIndex -= 9;
                if (Input.GetKeyDown("i") && boardIndex <= 23)
                    boardIndex += 3;
                if (Input.GetKeyDown("o") && boardIndex <= 17)
                    boardIndex += 9;
                if (Input.GetKeyDown("j") && boardIndex >= 1)
                    boardIndex--;
                if (Input.GetKeyDown("k") && boardIndex >= 3)
                    boardIndex -= 3;
                if (Input.GetKeyDown("l") && boardIndex <= 25)
                    boardIndex++;
            }

            // Each board spans 3 cells but is spaced 4 apart; board 13 with spot 0 lands at
            // (4,4,4).
            Vector3 pos = new Vector3(spots[spotIndex].x + spots[boardIndex].x * 4, spots[spotIndex].y + spots[boardIndex].y * 4, spots[spotIndex].z + spots[boardIndex].z * 4);
            transform.position = pos;

            matSwap.visibilityToggle();

            {
                //Checks if selected square has already been claimed or not
                int row = boardIndex % 3;
                int col = Mathf.FloorToInt((boardIndex / 3)) % 3;
                int dep = Mathf.FloorToInt((boardIndex / 9)) % 3;
                // A cell counts as taken if either player holds it or its whole board is already
                // won, so won boards accept no moves.
                if (ClaimManager.Reds[boardIndex][spotIndex] || ClaimManager.Blues[boardIndex][spotIndex])
                    selectedClaimed = true;
                else if (boardsWon[dep, col, row] != 0)
                    selectedClaimed = true;
                else
                    selectedClaimed = false;
                // Either Enter/Return key or F confirms the claim.
                if (Input.GetKeyDown("enter") || Input.GetKeyDown("return") || Input.GetKeyDown("f"))
                {
                    if (!selectedClaimed)
                    {
                        //Adds claiming object to ClaimsParent
                        if (ClaimManager.RedTurn)
                        {
                            ClaimManager.Reds[boardIndex][spotIndex] = true;
                            // Pieces spawn at the selector's position under ClaimParent, so
                            // ClaimManager.initialize can destroy them.
                            Instantiate(redCube, transform.position, transform.rotation, claimsParent.transform);
                            ClaimManager.RedTurn = false;
                        }
                        else
                        {
                            ClaimManager.Blues[boardIndex][spotIndex] = true;
                            Instantiate(blueCube, transform.position, transform.rotation, claimsParent.transform);
                            ClaimManager.RedTurn = true;
                        }
                        // Cleared here and set again below once the next board is known.
                        ClaimManager.PlaceAny = false;

                        //Loops through all boards to find who has claimed them, if any
                        {
                            // Flattens both players' flags into 0/1/2 per [board][spot], the
                            // values solve3d expects.
                            int[][] allBoards = new int[27][];
                            for (int i = 0; i < 27; i++)
                            {
                                allBoards[i] = new int[27];
                                for (int j = 0; j < 27; j++)
                                {
                                    if (ClaimManager.Reds[i][j])
                                        allBoards[i][j] = 1;
                                    else if (ClaimManager.Blues[i][j])
                                        allBoards[i][j] = 2;
                                }
                            }

                            // Reshapes each board's 27 cells into a 3x3x3 cube with the same index
                            // split; e.g. spot 22 goes to [2,1,1].
                            int[,,][,,] spaces = new int[3, 3, 3][,,];
                            for (int l = 0; l < 27; l++)
                            {
                                int row2 = l % 3;
                                int col2 = Mathf.FloorToInt((l / 3)) % 3;
                                int dep2 = Mathf.FloorToInt((l / 9)) % 3;

                                spaces[dep2, col2, row2] = new int[3, 3, 3];
                                for (int m = 0; m < 27; m++)
                                {
                                    int row3 = m % 3;
                                    int col3 = Mathf.FloorToInt((m / 3)) % 3;
                                    int dep3 = Mathf.FloorToInt((m / 9)) % 3;

                                    spaces[dep2, col2, row2][dep3, col3, row3] = allBoards[l][m];
                                }
                                // Every small board is re-solved on each claim, not just the one
                                // played.
                                boardsWon[dep2, col2, row2] = JustSolvingThings.solve3d(spaces[dep2, col2, row2]);
                            }
                        }

                        //Checks if any player has won the game
                        int bigSolve = JustSolvingThings.solve3d(boardsWon);
                        // boardsWon is solved as one big 3x3x3 board; a result of 1 or 2 shows
                        // that player's message.
                        if (bigSolve == 1)
                        {
                            Debug.Log("Red Wins!");
                            textMesh.text = "Red Wins!";
                        }
                        if (bigSolve == 2)
                        {
                            Debug.Log("Blue Wins!");
                            textMesh.text = "Blue Wins!";
                        }

                        //passes on the ability to select what small board the user wants to claim
                        boardIndex = spotIndex;
                        {
                            // The claimed cell's index picks the next board. Claiming spot 4 sends
                            // the other player to board 4, or lets them choose any board if board
                            // 4 is already won.
                            row = boardIndex % 3;
                            col = Mathf.FloorToInt((boardIndex / 3)) % 3;
                            dep = Mathf.FloorToInt((boardIndex / 9)) % 3;

                            if (boardsWon[dep, col, row] != 0)
                                ClaimManager.PlaceAny = true;
                            else
                                ClaimManager.PlaceAny = false;
                        }
                        // Repaints every won board red or blue now that boardsWon has been
                        // rebuilt.
                        matSwap.swap();
                    }
                }
            }
        }
    }
}
