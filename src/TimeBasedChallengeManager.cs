using UnityEngine;

    #region ENUMS
    public enum GAMEMODE
    {
        LEVELBASED,
        TIMEBASED
    }

    /// <summary>
    /// NOTHING is 0, so an unset field means no power-up.
    /// </summary>
    public enum POWERUPTYPE
    {
        NOTHING,
        BOMB,
        SPLITTER
    }
    #endregion
