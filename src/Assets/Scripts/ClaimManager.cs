/*
 * Holds the shared match state in static fields: each player's claim flags, whose turn it is, and
 * whether the next move may pick any small board. Placer reads and writes this state through the
 * properties, and ChangeText reads the turn. Placer's Awake calls initialize to clear the claims
 * and the placed pieces.
 */
using UnityEngine;

public static class ClaimManager
{
    /// <summary>
    /// Indexed [board][spot], both flattened 0..26 as depth*9 + column*3 + row, matching Placer's
    /// indices.
    /// </summary>
    private static bool[][] reds = new bool[27][]
    {
        new bool[27], new bool[27], new bool[27],
        new bool[27], new bool[27], new bool[27],
        new bool[27], new bool[27], new bool[27],

        new bool[27], new bool[27], new bool[27],
        new bool[27], new bool[27], new bool[27],
        new bool[27], new bool[27], new bool[27],

        new bool[27], new bool[27], new bool[27],
        new bool[27], new bool[27], new bool[27],
        new bool[27], new bool[27], new bool[27],
    };

    private static bool[][] blues = new bool[27][]
    {
        new bool[27], new bool[27], new bool[27],
        new bool[27], new bool[27], new bool[27],
        new bool[27], new bool[27], new bool[27],

        new bool[27], new bool[27], new bool[27],
        new bool[27], new bool[27], new bool[27],
        new bool[27], new bool[27], new bool[27],

        new bool[27], new bool[27], new bool[27],
        new bool[27], new bool[27], new bool[27],
        new bool[27], new bool[27], new bool[27],
    };

    /// <summary>
    /// Red moves first, and because placeAny starts true the opening move may go on any board.
    /// </summary>
    private static bool redTurn = true;
    private static bool placeAny = true;
    private static GameObject claimsParent;

    public static bool[][] Reds
    {
        get { return reds; }
        set { reds = value; }
    }

    public static bool[][] Blues
    {
        get { return blues; }
        set { blues = value; }
    }

    public static bool RedTurn
    {
        get { return redTurn; }
        set { redTurn = value; }
    }

    public static bool PlaceAny
    {
        get { return placeAny; }
        set { placeAny = value; }
    }

    /// <summary>
    /// Each row is bounded by the first row's length, so arrays assigned through Reds or Blues need
    /// rows at least that long; RedTurn and PlaceAny keep their values.
    /// </summary>
    public static void initialize()
    {
        //Initializes the claims boards to all unclaimed
        for (int i = 0; i < reds.Length; i++)
            for (int j = 0; j < reds[0].Length; j++)
                reds[i][j] = false;
        for (int i = 0; i < blues.Length; i++)
            for (int j = 0; j < blues[0].Length; j++)
                blues[i][j] = false;

        //Destroys all claiming pieces
        claimsParent = GameObject.FindGameObjectWithTag("ClaimParent");
        if (claimsParent != null)
        {
            Transform temp = claimsParent.transform;
            // Object.Destroy is deferred to the end of the frame, so childCount stays fixed and
            // indexing reaches each child.
            for (int i = 0; i < temp.childCount; i++)
                Object.Destroy(temp.GetChild(i).gameObject);
        }
    }
}
