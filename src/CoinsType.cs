/*
 * Two coin kinds: without a rigidbody and with one.
 */
using UnityEngine;
using DG.Tweening;


public enum CoinsType
{
    NoRigidbody2d,//NoRigidbody2d
    UseRigidbody,//UseRigidbody
}
