/*
 * Keeps the purchasable players and bats, their locked, purchased or active status, and the coin
 * total. Awake reads a first-run flag from DataSaveDevice. On the first run it grants 200 coins
 * and writes the inspector statuses to storage; on later runs it reads them back.
 * ActivateAndUnlockPlayer and ActivateAndUnlockBat move one entry a step through locked, Purchased
 * and Active, then write every status back. The coin total lives in storage and is reread before
 * each change or query.
 */
using UnityEngine;


/// <summary>
/// Set in the inspector; eStatusType is replaced from storage on later runs, and ScorePercentage is
/// copied into BatScorePercentage when this bat becomes or loads as Active.
/// </summary>
[System.Serializable]
public class Bat
{
    public string BatName;
    public int ScorePercentage;
    public int PurchasedCoinRequired;
    public Texture BatTexture;
    public eStatus eStatusType;
}


/// <summary>
/// PlayerName is part of the storage key, so two players with the same name would share one stored
/// status.
/// </summary>
[System.Serializable]
public class Player
{
    public string PlayerName;
    public int PurchasedCoinRequired;
    public int ScorePercentage;
    public Texture PlayerTexture;

    public eStatus eStatusType;
}

[System.Serializable]
public class Coin
{
    public int CoinValue;
}

public class PlayerManager : MonoBehaviour
{
    public Bat[] BatType;
    public Player[] Playertype;
    public Coin[] CoinType;

    /// <summary>
    /// Holds the array position of the last entry seen as Active during a load or save, because the
    /// running counter advances for every entry whatever its status.
    /// </summary>
    public int _CurPlayerIndex;
    public int _CurBatIndex;

    int TotalCoin;
    int miBatMultiplier;
    int miBatExtraBall;
    int miPlayerMultiplier;
    int miPlayerExtraBall;

    Texture tPlayertexture;
    Texture tBattexture;


    GameManager _sGameManager;

    DataSaveDevice sDataSaveDevice;
    int mnTempPlayerCount = 0;
    int mnTempBatCount = 0;

    /// <summary>
    /// Any firstTime value other than 0 or 1 does nothing here, so statuses stay as set in the
    /// inspector and no coins are granted.
    /// </summary>
    void Awake()
    {
        _sGameManager = GameManager.instance;
        sDataSaveDevice = _sGameManager._scrDataSaveDevice;
        if (_sGameManager._scrDataSaveDevice.firstTime == 0)
        {

            // Mode 0 of the two SetGet methods saves, so the first run stores the inspector
            // statuses as the starting defaults.
            SetTotalCoinStatus(eOperation.Add, 200);
           SetGetPlayerPrefs(0);
           SetGetBatPrefs(0);

        }
        else if (_sGameManager._scrDataSaveDevice.firstTime == 1)
        {
            SetGetPlayerPrefs(1);
            SetGetBatPrefs(1);
        }
    }

    void Start()
    {
        SetLocalPrice();
    }

    /// <summary>
    /// Fills up to seven labels named CoinCost1 to CoinCost7 from stored strings keyed Cricket1001
    /// to Cricket1007; labels not found in the scene are skipped.
    /// </summary>
    void SetLocalPrice()
    {
        for (int i = 1; i <= 7; i++)
        {
                if (GameObject.Find("CoinCost" + i) != null)
                {
                    GameObject.Find("CoinCost" + i).guiText.text = PlayerPrefs.GetString("Cricket100" + i);
                }   
        }
    }

    /// <summary>
    /// Each call advances the named player one step. Locked becomes Purchased. Purchased becomes
    /// Active and demotes every other Active player to Purchased, leaving the named one as the only
    /// Active player. An already Active player only sets PlayerTexture. A name that matches nothing
    /// changes no status, but the full save still runs.
    /// </summary>
    public void ActivateAndUnlockPlayer(string msPlayername)
    {
        foreach (Player playerdata in Playertype)
        {
            if (msPlayername.Equals(playerdata.PlayerName))
            {
                if (playerdata.eStatusType == eStatus.locked)
                {
                    playerdata.eStatusType = eStatus.Purchased;
                }
                else if (playerdata.eStatusType == eStatus.Purchased)
                {
                    playerdata.eStatusType = eStatus.Active;

                    // The achievement request is sent only on the first activation of any player,
                    // tracked by a stored flag.
                    if (PlayerPrefs.GetInt("CHAMELEON") != 1)
                    {
                    	PlayerPrefs.SetInt("CHAMELEON", 1);
                        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement, "3", null);
                    }


                    foreach (Player data in Playertype)
                    {
                        if (msPlayername.Equals(data.PlayerName))
                        {
                            continue;
                        }
                        else
                        {
                            if (data.eStatusType == eStatus.Active)
                            {
                                data.eStatusType = eStatus.Purchased;
                            }
                        }
                    }
                }
                else if (playerdata.eStatusType == eStatus.Active)
                {
                    PlayerTexture = playerdata.PlayerTexture;
                }
            }
        }
        // Saving runs after every call, and this is what updates PlayerTexture and _CurPlayerIndex
        // for a newly activated player.
        SetGetPlayerPrefs(0);
    }
    /// <summary>
    /// Follows the same step rule as for players, except that activation also copies
    /// ScorePercentage into BatScorePercentage, and an already Active bat changes nothing.
    /// </summary>
    public void ActivateAndUnlockBat(string msBatname)
    {
        foreach (Bat batdata in BatType)
        {
            if (msBatname.Equals(batdata.BatName))
            {
                if (batdata.eStatusType == eStatus.locked)
                {
                    batdata.eStatusType = eStatus.Purchased;
                }
                else if (batdata.eStatusType == eStatus.Purchased)
                {
                    batdata.eStatusType = eStatus.Active;

                    BatScorePercentage = batdata.ScorePercentage;
                  // The key is matched exactly as written, trailing space included.
                  if (PlayerPrefs.GetInt("MASTER BLASTER ") != 1)
                    {
                    	PlayerPrefs.SetInt("MASTER BLASTER ", 1);
                        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement, "4", null);
                    }

                    
                    foreach (Bat data in BatType)
                    {
                        if (msBatname.Equals(data.BatName))
                        {
                            continue;
                        }
                        else
                        {
                            if (data.eStatusType == eStatus.Active)
                            {
                                data.eStatusType = eStatus.Purchased;
                            }
                        }
                    }
                }
            }
        }
        SetGetBatPrefs(0);
    }

    public int BatScorePercentage
    {
        get { return miBatMultiplier; }
        set { miBatMultiplier = value; }
    }
    public int BatExtraBall
    {
        get { return miBatExtraBall; }
        set { miBatExtraBall = value; }
    }
    public int PlayerScorePercentage
    {
        get { return miPlayerMultiplier; }
        set { miPlayerMultiplier = value; }
    }
    public int PlayerExtraBall
    {
        get { return miPlayerExtraBall; }
        set { miPlayerExtraBall = value; }
    }

    //coinstatus handling
    public void SetTotalCoinStatus(eOperation OperationType, int miValue)
    {
        // Rereads the stored total before changing it; for example, a stored 150 with Substract 40
        // saves 110. The result is stored without clamping, so subtracting more than is stored
        // goes below zero.
        TotalCoin = sDataSaveDevice.getIntDataFromDevice("TotalCoin");
        if (OperationType == eOperation.Add)
        {
            TotalCoin += miValue;
        }
        else if (OperationType == eOperation.Substract)
        {
            TotalCoin -= miValue;
        }

        sDataSaveDevice.saveIntDataInDevice("TotalCoin", TotalCoin);

        // Called even when OperationType is neither Add nor Substract; in that case the stored
        // total is rewritten unchanged.
        _sGameManager._sGUIHandler.CheckCoinStatus();

    }
    public int GetTotalCoinStatus()
    {
        // Always rereads storage, so the TotalCoin field is only a scratch copy.
        TotalCoin = sDataSaveDevice.getIntDataFromDevice("TotalCoin");
        return TotalCoin;

    }

    public Texture PlayerTexture
    {
        get { return tPlayertexture; }
        set { tPlayertexture = value; }
    }

    public Texture BatTexture
    {
        get { return tBattexture; }
        set { tBattexture = value; }
    }


    

    /// <summary>
    /// miSetGet 1 loads statuses from storage, 0 saves them, and any other value does nothing. Each
    /// status is stored as the enum's integer written as a string, under Player.eStatus plus the
    /// player name; for example, a player named X is stored under Player.eStatusX.
    /// </summary>
    public void SetGetPlayerPrefs(int miSetGet)
    {
        mnTempPlayerCount = 0;
        if (miSetGet == 1)
        {
            foreach (Player data in Playertype)
            {
                string msName = data.PlayerName;
                // A stored value that matches none of the three states leaves the inspector status
                // untouched.
                if (sDataSaveDevice.getStringDataFromDevice("Player.eStatus" + msName + "" ) == (int)eStatus.locked + string.Empty)
                {

                    data.eStatusType = eStatus.locked;
                }else if (sDataSaveDevice.getStringDataFromDevice("Player.eStatus" + msName + "" ) == (int)eStatus.Purchased + string.Empty)
                {

                    data.eStatusType = eStatus.Purchased;
                }
                else if (sDataSaveDevice.getStringDataFromDevice("Player.eStatus" + msName + "" ) == (int)eStatus.Active + string.Empty)
                {

                    data.eStatusType = eStatus.Active;
                    // Loading an Active player also restores PlayerTexture and _CurPlayerIndex,
                    // which is how the selection carries across runs.
                    PlayerTexture = data.PlayerTexture;

                    _CurPlayerIndex = mnTempPlayerCount;
                }

                mnTempPlayerCount = mnTempPlayerCount + 1;
            }
        }
        else if (miSetGet == 0)
        {
            foreach (Player data in Playertype)
            {
            	
                string msName = data.PlayerName;

                if (data.eStatusType == eStatus.Active)
                {
                    sDataSaveDevice.saveStringDataInDevice("Player.eStatus" + msName + "",(int)eStatus.Active + string.Empty);

                    PlayerTexture = data.PlayerTexture;
                    _CurPlayerIndex = mnTempPlayerCount;
                }
                else if (data.eStatusType == eStatus.Purchased)
                {
                    sDataSaveDevice.saveStringDataInDevice("Player.eStatus" + msName + "",(int)eStatus.Purchased + string.Empty);
                }
                else if (data.eStatusType == eStatus.locked)
                {
                    sDataSaveDevice.saveStringDataInDevice("Player.eStatus" + msName + "",(int)eStatus.locked + string.Empty);
                }

                mnTempPlayerCount = mnTempPlayerCount + 1;


            }
        }
    }
    /// <summary>
    /// Uses the same load and save scheme as players, keyed Bat.eStatus plus the bat name. Loading
    /// an Active bat also restores BatScorePercentage, while saving sets only BatTexture and
    /// _CurBatIndex.
    /// </summary>
    public void SetGetBatPrefs(int miSetGet)
    {
        mnTempBatCount = 0;
        if (miSetGet == 1)
        {
            foreach (Bat data in BatType)
            {
                string msName = data.BatName;
                if (sDataSaveDevice.getStringDataFromDevice("Bat.eStatus" + msName + "" ) == (int)eStatus.locked + string.Empty)
                {
                    data.eStatusType = eStatus.locked;
                }else if (sDataSaveDevice.getStringDataFromDevice("Bat.eStatus" + msName + "" ) == (int)eStatus.Purchased + string.Empty)
                {
                    data.eStatusType = eStatus.Purchased;
                }
                else if (sDataSaveDevice.getStringDataFromDevice("Bat.eStatus" + msName + "" ) == (int)eStatus.Active + string.Empty)
                {
                    data.eStatusType = eStatus.Active;
                    BatTexture = data.BatTexture;
                    BatScorePercentage = data.ScorePercentage;

                    _CurBatIndex = mnTempBatCount;
                }

                 mnTempBatCount = mnTempBatCount + 1;


            }
        }
        else if (miSetGet == 0)
        {
            foreach (Bat data in BatType)
            {
                string msName = data.BatName;

                if (data.eStatusType == eStatus.Active)
                {
                    sDataSaveDevice.saveStringDataInDevice("Bat.eStatus" + msName + "", (int)eStatus.Active + string.Empty);
                    BatTexture = data.BatTexture;
                    _CurBatIndex = mnTempBatCount;
                }
                else if (data.eStatusType == eStatus.Purchased)
                {
                    sDataSaveDevice.saveStringDataInDevice("Bat.eStatus" + msName + "", (int)eStatus.Purchased + string.Empty);
                }
                else if (data.eStatusType == eStatus.locked)
                {
                    sDataSaveDevice.saveStringDataInDevice("Bat.eStatus" + msName + "", (int)eStatus.locked + string.Empty);
                }

                 mnTempBatCount = mnTempBatCount + 1;

            }
        }
    }

}
