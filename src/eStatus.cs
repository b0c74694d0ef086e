/*
 * Declares the locked, purchased and active states of an item.
 */
using UnityEngine;

public enum eStatus
{
    locked,
    Purchased,
    Active
}
