/*
 * Holds tag strings used for tag comparisons and assignments. Each value must match a tag defined
 * in the Unity project, since assigning an undefined tag to gameObject.tag throws an exception.
 */
using UnityEngine;

public class Tags : MonoBehaviour {

    public const string player = "Player";
    public const string growUpBox = "GrowUpBox";
    public const string invincibleBox = "InvincibleBox";
    public const string InvincibleStar = "InvinclbleStar";
    public const string Bullet = "Bullet";
    public const string Mushroom = "Mushroom";
    public const string Curtain = "Curtain";
    public const string BigBox = "BigBox";
    public const string Coins = "Coins";
    public const string ReviveBox = "ReviveBox";
    /// <summary>
    /// Both form tags contain "Player", which Box relies on through Contains to find the active
    /// form child.
    /// </summary>
    public const string Player_Small = "Player_Small";
    public const string Player_Big = "Player_Big";
    public const string Brick = "Brick";
    public const string Crocodile = "Crocodile";
    public const string Canvas = "Canvas";
    public const string Board = "Board";
    public const string LiftBoard = "LiftBoard";
    public const string CheckPoint = "CheckPoint";
    public const string KillPlayerCollider = "KillPlayerCollider";
}
