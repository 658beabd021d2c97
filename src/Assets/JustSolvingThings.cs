/*
 * Finds a tic-tac-toe winner in grids holding 0 (empty), 1 or 2. solve2d checks a 3x3 grid, and
 * solve3d cuts a 3x3x3 cube into planar slices for solve2d, then tests the four space diagonals.
 * Each returns the first winner found, else 0.
 */
using UnityEngine;

public class JustSolvingThings
{
    public static int solve2d(int[,] arr)
    {
        // Weights cells by the Lo Shu magic square (8 1 6 / 3 5 7 / 4 9 2), whose lines each sum
        // to 15, so three 1s give 15 and three 2s give 30; e.g. a top row of 2s gives 16+2+12=30.
        int[,] testArr = {
            {arr[0,0]* 8, arr[0,1]         , arr[0,2]* 6},
            {arr[1,0]* 3, arr[1,1]* 5, arr[1,2]* 7},
            {arr[2,0]* 4, arr[2,1]* 9, arr[2,2]* 2} };

        int sum;

        //Check Vertical Wins
        for (int i = 0; i < 3; i++)
        {
            sum = testArr[0, i] + testArr[1, i] + testArr[2, i];
            // Columns are checked before rows and diagonals, so the first line met decides the
            // result.
            if (sum == 15)
                return 1;
            if (sum == 30)
                return 2;
        }


        //Check Horizontal Wins
        for (int i = 0; i < 3; i++)
        {
            sum = testArr[i, 0] + testArr[i, 1] + testArr[i, 2];
            if (sum == 15)
                return 1;
            if (sum == 30)
                return 2;
        }


        //Check Diagonal Wins
        sum = testArr[0, 0] + testArr[1, 1] + testArr[2, 2];
        if (sum == 15)
            return 1;
        if (sum == 30)
            return 2;
        sum = testArr[2, 0] + testArr[1, 1] + testArr[0, 2];
        if (sum == 15)
            return 1;
        if (sum == 30)
            return 2;

        return 0;
    }

    public static int solve3d(int[,,] arr)
    {
        int[,] temp;

        // These are slices with a fixed first index; the next two loops fix the third index, then
        // the second.
        for (int i = 0; i < 3; i++)
        {
            temp = new int[3, 3];
            for (int j = 0; j < 3; j++)
                for (int k = 0; k < 3; k++)
                    temp[j, k] = arr[i, j, k];
            int result = solve2d(temp);
            if (result != 0)
                return result;
        }

        for (int i = 0; i < 3; i++)
        {
            temp = new int[3, 3];
            for (int j = 0; j < 3; j++)
                for (int k = 0; k < 3; k++)
                    temp[j, k] = arr[k, j, i];
            int result = solve2d(temp);
            if (result != 0)
                return result;
        }

        for (int i = 0; i < 3; i++)
        {
            temp = new int[3, 3];
            for (int j = 0; j < 3; j++)
                for (int k = 0; k < 3; k++)
                    temp[j, k] = arr[j, i, k];
            int result = solve2d(temp);
            if (result != 0)
                return result;
        }

        // Every space diagonal crosses the middle cell, so that cell must be the player's before
        // the pairs of opposite corners are tested.
        for (int winner = 1; winner < 3; winner++)
            if (arr[1, 1, 1] == winner)
            {
                if (arr[0, 0, 0] == winner && arr[2, 2, 2] == winner)
                    return winner;
                if (arr[0, 2, 0] == winner && arr[2, 0, 2] == winner)
                    return winner;
                if (arr[0, 0, 2] == winner && arr[2, 2, 0] == winner)
                    return winner;
                if (arr[0, 2, 2] == winner && arr[2, 0, 0] == winner)
                    return winner;
            }
        return 0;
    }
}
