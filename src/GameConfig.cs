/*
 * Holds one global switch, hasAdvertising, which starts off.
 */
using UnityEngine;

public static class GameConfig
{
    public static bool hasAdvertising = false;
}
