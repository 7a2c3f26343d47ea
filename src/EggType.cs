using UnityEngine;
using DG.Tweening;


/// <summary>
/// Reordering members changes values already saved in scenes.
/// </summary>
public enum EggType
{
    NotDrop,//NotDrop
    Drop,//Drop
}
