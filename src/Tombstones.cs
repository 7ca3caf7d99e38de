using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Where each player died, kept in statics for as long as the game runs, across scene loads.
/// </summary>
public class Tombstones
{
    private static List<Vector2> gTombstones = new List<Vector2>();

    public static void AddTombstone(Vector2 position)
    {
        gTombstones.Add(position);
    }

    public static int GetDeathToll()
    {
        return gTombstones.Count;
    }
}
