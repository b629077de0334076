/*
 * Rolls six-sided dice through one shared instance, either one die at a time or a batch returned
 * as an array, both drawing from Unity's global random generator.
 */
using UnityEngine;

public class DiceRoller
{
    public static readonly DiceRoller rng = new DiceRoller();

    public static DiceRoller Instance
    {
        get { return rng; }
    }

    public int rollD6Int()
    {
        // The integer overload of Random.Range excludes its maximum, so nr is 1 to 60; each band
        // of ten maps to one face, giving every face a one-in-six chance, e.g. 37 falls in 31 to
        // 40 and becomes 4.
        int nr = Random.Range(1, 61);

        if (nr >= 1 && nr <= 10)
        {
            nr = 1;
        }
        else if (nr >= 11 && nr <= 20)
        {
            nr = 2;
        }
        else if (nr >= 21 && nr <= 30)
        {
            nr = 3;
        }
        else if (nr >= 31 && nr <= 40)
        {
            nr = 4;
        }
        else if (nr >= 41 && nr <= 50)
        {
            nr = 5;
        }
        else if (nr >= 51 && nr <= 60)
        {
            nr = 6;
        }
        return nr;
    }

    public int[] rollD6Arr(int diceAmount)
    {
        // A diceAmount of zero yields an empty array, while a negative one makes the array
        // allocation throw.
        int[] nrArr = new int[diceAmount];

        for (int i = 0; i < diceAmount; i++)
        {
            int nr = Random.Range(1, 61);

            if (nr >= 1 && nr <= 10)
            {
                nr = 1;
            }
            else if (nr >= 11 && nr <= 20)
            {
                nr = 2;
            }
            else if (nr >= 21 && nr <= 30)
            {
                nr = 3;
            }
            else if (nr >= 31 && nr <= 40)
            {
                nr = 4;
            }
            else if (nr >= 41 && nr <= 50)
            {
                nr = 5;
            }
            else if (nr >= 51 && nr <= 60)
            {
                nr = 6;
            }
            nrArr[i] = nr;
        }
        return nrArr;
    }
}
