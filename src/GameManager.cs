using System;
using UnityEngine;

/// <summary>
/// Holds the current player; SetPlayer raises PlayerChanged so that every camera rig follows it.
/// </summary>
public static class GameManager
{
    static GameObject player;

    public static event Action<GameObject> PlayerChanged;

    public static GameObject GetPlayer()
    {
        return player;
    }

    public static void SetPlayer(GameObject g)
    {
        player = g;
        if (PlayerChanged != null)
        {
            PlayerChanged(g);
        }
    }
}
