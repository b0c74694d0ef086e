/*
 * Declares enumerations shared across the game: game flow states, countries, swipe progress, which
 * screen opened the shop, stadium and pack lock states, add or subtract operations, shop selection
 * status and the screen a player model belongs to.
 */
using UnityEngine;

public enum eGameStates
{
    GameStart,
    GameRunning,
    GamePaused,
    GameResume,
    GameReplay,
    GameNextLevel,
    GameQuit,
    GameTimeOver,
    GameRoundOff
}

public enum COUNTRY
{
    SA,
    WI,
    IND,GB
}

public enum swipeStatus
{
    None,
    started,
    swiping
}

public enum eShopCalledScreen
{
    MainMenu,
    NotEnoughCoins
}

public enum eStadiumStatus
{
    unLocked,
    locked
}

// Enums related to shop items
public enum eOperation
{
    Add,
    Substract
}

public enum ePackLockState
{
    Locked,
    Unlocked,
    Bought
}

public enum ePlayerStatusInShop
{
    Nothing,
    SelectedPlayer,
    SelectedBat
}

public enum ePlayerScreenType
{
    MainPlayer,
    MainMenuPlayer,
    ShopScreenPlayer
}
