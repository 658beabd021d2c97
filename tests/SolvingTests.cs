/*
 * Checks the line finders on hand-built grids, where the result is the value of the player who
 * owns a completed line, or 0 when there is none.
 */
using Xunit;

public class SolvingTests
{
    static int Solve2d(params int[] cells)
    {
        // Cells are read row by row: index i goes to row i / 3 and column i % 3, so indexes 3, 4
        // and 5 form the middle row.
        var grid = new int[3, 3];
        for (int i = 0; i < 9; i++)
            grid[i / 3, i % 3] = cells[i];
        return JustSolvingThings.solve2d(grid);
    }

    [Fact]
    public void Solve2dFindsEveryKindOfLineAndItsOwner()
    {
        Assert.Equal(1, Solve2d(0, 0, 0, 1, 1, 1, 0, 0, 0));
        Assert.Equal(2, Solve2d(0, 2, 0, 0, 2, 0, 0, 2, 0));
        Assert.Equal(1, Solve2d(1, 0, 0, 0, 1, 0, 0, 0, 1));
        Assert.Equal(1, Solve2d(0, 0, 1, 0, 1, 0, 1, 0, 0));
        Assert.Equal(0, Solve2d(1, 1, 2, 2, 2, 1, 1, 1, 2));
    }

    [Fact]
    public void Solve3dFindsLinesAcrossLayersAndSpaceDiagonals()
    {
        var cube = new int[3, 3, 3];
        for (int layer = 0; layer < 3; layer++)
            cube[layer, 1, 2] = 2;
        Assert.Equal(2, JustSolvingThings.solve3d(cube));
        cube = new int[3, 3, 3];
        // Cells (0, 2, 0), (1, 1, 1) and (2, 0, 2) form a space diagonal through the cube's
        // centre.
        cube[0, 2, 0] = cube[1, 1, 1] = cube[2, 0, 2] = 1;
        Assert.Equal(1, JustSolvingThings.solve3d(cube));
    }
}
