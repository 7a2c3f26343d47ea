/*
 * Two brick kinds: one that can be destroyed and one that cannot.
 */
using UnityEngine;
using DG.Tweening;


public enum BrickType
{
    CanDestroy,//CanDestroy
    NotDestroy,//NotDestroy
}
