using UnityEngine;
using DG.Tweening;


/// <summary>
/// Unity saves enum fields as integers, so reordering members changes saved choices.
/// </summary>
public enum BoxType
{
    Box,//Box
    OneCoinBox,//OneCoinBox
    GrowUpBox,//GrowUpBox
    ReviveBox,//ReviveBox
    InvincibleBox,//InvincibleBox
    BigBox,//BigBox
}
