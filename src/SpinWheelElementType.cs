/*
 * Declares the outcomes a spin wheel element can carry.
 */
using UnityEngine;

    #region ENUMS
    public enum SpinWheelElementType
    {
        Chips,
        FreeSpin,
        NullBofnus
    }
    #endregion
