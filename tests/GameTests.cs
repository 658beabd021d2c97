/*
 * Runs the game through Scene's typed frames and checks what a player would see: selector and
 * camera positions, the pieces under the claim parent, board materials and the turn and win texts.
 * ClaimManager's arrays are read, or written directly, where a test needs a set position. Test
 * parallelization is off because the scene objects and the game state are static and shared, so
 * two tests running at once would play into each other's objects.
 */
using TMPro;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays a fresh scene from typed keys, as the example does; ClaimManager and ModeManager are static,
// so their state is set back to a game's start first.
public class GameTests
{
    public GameTests()
    {
        ClaimManager.RedTurn = true;
        ClaimManager.PlaceAny = true;
        ModeManager.Viewing = false;
        // Build unloads the earlier test's objects first, so a find by tag reaches only this
        // scene's objects and not a leftover one with the same tag.
        Scene.Build();
    }

    static void Play(params string[] frames)
    {
        foreach (var frame in frames)
            Scene.Frame(frame);
    }

    static string Position(GameObject gameObject) => gameObject.transform.position.ToString();
    static string Text(GameObject gameObject) => gameObject.GetComponent<TextMeshProUGUI>().text;

    // Red claims cells 1, 2 and 0 of board 0 while Blue, sent elsewhere, sends Red back each time.
    static readonly string[] RedWinsBoardZero = { "d f", "a f", "d", "d f", "a", "a f", "f" };

    [Fact]
    public void SelectorMovesInsideTheBoardAndStopsAtItsEdges()
    {
        Play("a s q");
        Assert.Equal("(0, 0, 0)", Position(Scene.Selector));
        Play("e w d");
        Assert.Equal("(1, 1, 1)", Position(Scene.Selector));
        // Two more steps up from (1, 1, 1) would reach 3 on each axis, but the selector stays at
        // 2, the last cell.
        Play("e w d", "e w d");
        Assert.Equal("(2, 2, 2)", Position(Scene.Selector));
    }

    [Fact]
    public void BoardIsChosenOnlyWhenFree()
    {
        Play("l");
        Assert.Equal("(4, 0, 0)", Position(Scene.Selector));
        Play("j", RedWinsBoardZero[0], "l");
        Assert.Equal("(5, 0, 0)", Position(Scene.Selector));
        Play(RedWinsBoardZero[1..]);
        Play("l");
        Assert.Equal("(4, 0, 0)", Position(Scene.Selector));
    }

    [Fact]
    public void ClaimPlacesAPiecePassesTheTurnAndSendsToTheCellsBoard()
    {
        Play("f", "f");
        Assert.Equal(1, Scene.ClaimParent.transform.childCount);
        Assert.False(ClaimManager.RedTurn);
        Play("e d f", "");
        var pieces = Scene.ClaimParent.transform;
        Assert.Equal(new[] { "Red(Clone)", "Blue(Clone)" }, new[] { pieces.GetChild(0).gameObject.name, pieces.GetChild(1).gameObject.name });
        Assert.Equal("(1, 1, 0)", Position(pieces.GetChild(1).gameObject));
        Assert.True(ClaimManager.Blues[0][10]);
        Assert.Equal("(5, 5, 0)", Position(Scene.Selector));
    }

    [Fact]
    public void ThreeInALineWinTheSmallBoardAndLockIt()
    {
        Play(RedWinsBoardZero);
        Assert.Equal('r', Scene.Materials()[0]);
        Play("e f");
        Assert.Equal(5, Scene.ClaimParent.transform.childCount);
        Assert.False(ClaimManager.RedTurn);
    }

    [Fact]
    public void ThreeWonBoardsInALineWinTheGame()
    {
        // This first empty frame runs each behaviour's Awake before the claims are written in.
        Play("");
        // Boards 0 and 1 get Red's cells 0, 1 and 2, and board 2 gets only cells 0 and 1, so one
        // more Red claim in board 2 can finish it.
        foreach (int board in new[] { 0, 1, 2 })
            for (int cell = 0; cell < 3; cell++)
                ClaimManager.Reds[board][cell] = board < 2 || cell < 2;
        Play("l", "l d", "d f");
        Assert.Equal("Red Wins!", Text(Scene.WinText));
    }

    [Fact]
    public void BoardBeingPlayedIsShownSelected()
    {
        Play("");
        Assert.Equal("s" + new string('d', 26), Scene.Materials());
        Play("l");
        Assert.Equal("ds" + new string('d', 25), Scene.Materials());
    }

    [Fact]
    public void TurnTextNamesThePlayer()
    {
        Play("");
        Assert.Equal("Red Turn", Text(Scene.TurnText));
        Play("f");
        Assert.Equal("Blue Turn", Text(Scene.TurnText));
    }

    [Fact]
    public void CameraFollowsTheSelectorUntilEscapeFreesIt()
    {
        Play("d");
        Assert.Equal("(1, 2, -4)", Position(Scene.Camera));
        // These values fit a camera at (1, 2, -4) aimed at the selector at (1, 0, 0): 2 down over
        // 4 ahead gives atan(0.5), about 26.565 degrees, with no yaw or roll.
        Vector3 angles = Scene.Camera.transform.rotation.eulerAngles;
        Assert.Equal((26.565, 0f, 0f), (Math.Round(angles.x, 3), angles.y, angles.z));
        // With the camera freed, axes 1, -1 and 0.5 move it by (0.5, -0.5, -0.25), while "d f"
        // neither moves the selector nor places a piece.
        Play("escape", "Width=1 Height=-1 Depth=0.5 d f");
        Assert.Equal("(1.5, 1.5, -4.25)", Position(Scene.Camera));
        Assert.Equal("(1, 0, 0)", Position(Scene.Selector));
        Assert.Equal(0, Scene.ClaimParent.transform.childCount);
        Play("escape");
        Assert.Equal("(1, 2, -4)", Position(Scene.Camera));
    }

    [Fact]
    public void InitializeClearsEveryClaimAndPiece()
    {
        Play("f", "d f");
        ClaimManager.initialize();
        // Destroyed pieces leave only when a frame ends, so one frame must run before the count
        // drops to 0.
        Play("");
        Assert.Equal(0, Scene.ClaimParent.transform.childCount);
        Assert.DoesNotContain(true, ClaimManager.Reds.Concat(ClaimManager.Blues).SelectMany(cells => cells));
    }
}
