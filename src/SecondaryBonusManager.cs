/*
 * Declares enumerations for secondary bonuses: the score, ball, power or decorative amount a bonus
 * grants, the kind of object involved, and how a bonus object is animated.
 */
using System;
using UnityEngine;

    #region
    /// <summary>
    /// Member values follow declaration order from zero, so inserting a member shifts the numeric
    /// value of every member after it.
    /// </summary>
    public enum BONUSAMOUNTTYPE
    {
        _100score,
        _300score,
        _500score,
        _1000score,
        _3000score,
        _5000score,
        _10000score,
        _BombElement,
        _SplitterElement,
        _Add3Balls,
        _Add5Balls,
        _ScoreMultiplier,
        _FlightDirection,
        _TrafficCircle,
        _LaternLight,
        _ParachuteType1,
        _ParachuteType2,
        _ParachuteType3,
        _ParachuteType4,
        _DholParachute,
        _Holi1India,
        _Holi2India,
        _Holi3India,
        _Kites1,
        _Kites2,
        _Kites3,
        _LaternIndia1,
        _LaternIndia2,
        _LaternIndia3
    }

    public enum ObjType
    {
        ASSIGNMENTOBJECT,
        _attached,
        LEVELBASED,
        POWERTYPEBOMB,
        POWERTYPESPLITTER,
        SecondBonusObjects
    }

    /// <summary>
    /// The attribute lets Unity show and store this enum in serialized fields.
    /// </summary>
    [System.Serializable]
    public enum eSecondaryBonusAnimType
    {
        Rotating,
        MovingUp,
        MovingDown,
        FloatingUpDown,
        FloatingSideWays
    }
    #endregion
