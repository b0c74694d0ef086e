/*
 * Runs the main menu: Start instantiates the menu player, the scene-selection tray and a camera,
 * links the tray back to this manager, collects the tray's three play buttons and applies saved
 * music and sound settings. Button presses and tray callbacks lead to DestroyWithInput, which
 * loads the next screen and destroys the three instantiated objects. Camera settings changed in
 * Start are put back in OnExitAnimationCompleted, and the coin text is registered with GUIHandler
 * in Start and removed there too.
 */
using UnityEngine;

public class MainScreenGUIItemsManager : GUIItemsManager
{	
	private GameManager _sGameManager;
	public GameObject _PlayerInMenu, _SceneSelectionObjects, _sceneCamera;
	public GUIText _TimerCount;
	public GameObject _TimerBG;
	public GameObject _CoinText;
	
	private GameObject _playerInMenuRef, _sceneSelectionRef, _sceneCamRef;
	/// <summary>
	/// Texture switchers for the three tray play buttons, slots 0..2 for scene indexes 1..3.
	/// </summary>
	private ChangeTexture [] tTrayButtons;

    private void Awake()
    {
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty, null);
    }
	void Start ()
	{
		Init();
	
		_sGameManager = GameManager.instance;
		_sGameManager._sGUIHandler.createBGState("close");
		_sGameManager._sGUIHandler.addCoinTextsObjects(_CoinText);
		
		// Solid-colour clearing at depth -2 lasts while the menu is shown; exit restores Depth
		// clearing and depth -1.
		Camera.main.clearFlags = CameraClearFlags.SolidColor;
		Camera.main.depth = -2;
		_playerInMenuRef = Instantiate(_PlayerInMenu) as GameObject;
		_sceneSelectionRef =  Instantiate(_SceneSelectionObjects) as GameObject;
		_sceneCamRef = Instantiate(_sceneCamera) as GameObject;
		
		// MenuTrayDelegate forwards tray touches to SetSceneIndex and PlaySceneIndex through this
		// reference.
		_sceneSelectionRef.GetComponent<MenuTrayDelegate>()._sMainScreen = this;
		
		tTrayButtons = new ChangeTexture[3];
		tTrayButtons[0] = _sceneSelectionRef.transform.Find("ZCube2").Find("SAPlay").GetComponent<ChangeTexture>();
		tTrayButtons[1] = _sceneSelectionRef.transform.Find("ZCube2").Find("WIPlay").GetComponent<ChangeTexture>();
		tTrayButtons[2] = _sceneSelectionRef.transform.Find("ZCube2").Find("IndiaPlay").GetComponent<ChangeTexture>();
		
		
		// A missing or unknown saved value falls back to unmuted, and SetMusicMute then writes
		// MusicON back.
		if(PlayerPrefs.GetString("MusicValue") == "MusicON")
		{
			SetMusicMute(false);
		}
		else if(PlayerPrefs.GetString("MusicValue") == "MusicOFF")
		{
			SetMusicMute(true);
		}
		else
		{
			SetMusicMute(false);
		}
		
		if(PlayerPrefs.GetString("SoundValue") == "SFXON")
		{
			SetSFXMute(false);
		}
		else if(PlayerPrefs.GetString("SoundValue") == "SFXOFF")
		{
			SetSFXMute(true);
		}
		else
		{
			SetSFXMute(false);
		}
		SoundManager.Instance.PlayBGMusic("Westindies Game Over Tune");
		
		// A saved flag of 1 hides the timer and its background.
		if(PlayerPrefs.GetInt("ISBonusSpinsActive") == 1)
			ActivateFreeSpin();
		
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsScreen, "Main Menu", null);
	}
	
	public override void OnSelectedEvent (GUIItem item)
	{
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled && _screenManager != null)
		{
			if(item.name == "PlayButton")
				DestroyWithInput(1);
			else if(item.name == "TimeAttackButton")
				DestroyWithInput(2);
			else if(item.name == "CoinsButton")
				DestroyWithInput(3);
			else if(item.name == "BonusButton")
			{
				GetComponent<BonusHandler>().enabled = false;
				_sGameManager._sGUIHandler.createBonusScreen(_screenManager);				
			}
			else if(item.name == "TutorialButton")
				DestroyWithInput(4);			
			else if(item.name == "MusicON")
				SetMusicMute(false);
			else if(item.name == "MusicOFF")
				SetMusicMute(true);
			else if(item.name == "SFXON")
				SetSFXMute(false);
			else if(item.name == "SFXOFF")
				SetSFXMute(true);
            else if (item.name == "AchieveButton")
            {
                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Achievement, string.Empty, null);
            }
		}
	}
	
	public override void OnExitAnimationCompleted ()
	{
		_sGameManager._sGUIHandler.removeCoinTextsObjects(_CoinText);
		Camera.main.clearFlags = CameraClearFlags.Depth;
		Camera.main.depth = -1;
	}
	
	/// <summary>
	/// Index 1 opens level selection, 2 timed gameplay, 3 the shop and 4 the tutorial; whatever the
	/// index, the background switches to open and the player, camera and tray are destroyed.
	/// </summary>
	private void DestroyWithInput(int index)
	{
		if(index == 1)
		{
			_screenManager.LoadScreen("LevelSelectionScreen");
			_sGameManager._GAMEMODE = GAMEMODE.LEVELBASED;
		}
		else if(index == 2)
		{
			_sGameManager._GAMEMODE = GAMEMODE.TIMEBASED;
			_sGameManager._sGUIHandler.gotoTimeGamePlay();
		}
		else if(index == 3)
		{
			_sGameManager._sGUIHandler._ShopCalledScreen = eShopCalledScreen.MainMenu;
			_screenManager.LoadScreen("ShopScreen");
		}
		else if(index == 4)
		{
			_screenManager.LoadScreen("TutorialScreen");
		}
		_sGameManager._sGUIHandler.createBGState("open");
		Destroy(_playerInMenuRef);
		Destroy(_sceneCamRef);
		Destroy(_sceneSelectionRef);
		
	}
	
	/// <summary>
	/// Index is 1-based, 1 to 3, matching the three trays.
	/// </summary>
	public void SetSceneIndex(int index)
	{
		_sGameManager._sGUIHandler.setSceneIndex(index);
		setTabsForSceneSelection(index);
	}
	private void setTabsForSceneSelection(int index)
	{
		for(int i = 0; i< tTrayButtons.Length; i++)
		{
			tTrayButtons[i].setSelected(false);
		}
		// Converts the 1-based scene index to its array slot; 0 or anything above 3 is out of
		// range.
		index--;
		tTrayButtons[index].setSelected(true);
	}
	/// <summary>
	/// Acts only while the screen manager accepts input. Index 4 opens an external web page, while
	/// 1 and 2 go straight to level selection. Index 3 needs the IND stadium unlocked: if it is
	/// locked, it costs 1000 coins or shows the low-coins effect when the balance is short. A
	/// purchase only unlocks it, so a second press is needed to play.
	/// </summary>
	public void PlaySceneIndex(int index)
	{
		if(_screenManager.isInputEnabled())
		{
			if(index == 4)
			{
				Application.OpenURL("http://www.gamestudio.example/");
			}
			else
			{
				if(index == 3)
				{
					if(_sGameManager._CountryStatus[(int)COUNTRY.IND].eStadiumStatusType == eStadiumStatus.locked)
					{
						if(_sGameManager.scrPlayerManager.GetTotalCoinStatus() >= 1000)
						{
							_sGameManager.scrPlayerManager.SetTotalCoinStatus(eOperation.Substract,1000);
							// Persisted so MenuTrayDelegate.Start unlocks the tray again on later
							// visits.
							PlayerPrefs.SetInt("IndiaStatus", 1);
							_sceneSelectionRef.GetComponent<MenuTrayDelegate>().unlockIndia();
						}
						else
						{
							_sGameManager._sGUIHandler.ShowLessCoinsEffect();	
						}
					}
					else if(_sGameManager._CountryStatus[(int)COUNTRY.IND].eStadiumStatusType == eStadiumStatus.unLocked)
					{
						
						_sGameManager._sGUIHandler.setSceneIndex(index);
						setTabsForSceneSelection(index);
						DestroyWithInput(1);
					}
				}
				else if(index == 1 || index == 2)
				{
					_sGameManager._sGUIHandler.setSceneIndex(index);
					setTabsForSceneSelection(index);
					DestroyWithInput(1);					
				}
			}	 
		}		
	} 
	public void ActivateFreeSpin()
	{
		_TimerCount.gameObject.SetActive(false);
		_TimerBG.SetActive(false);
	}
	public void DeActivateFreeSpin()
	{
		_TimerCount.gameObject.SetActive(true);
		_TimerBG.SetActive(true);
	}
	/// <summary>
	/// Saves the choice under MusicValue and applies it to the background music player at once.
	/// </summary>
	public void SetMusicMute(bool pStatus)
	{
		if(pStatus == false)
		{
			PlayerPrefs.SetString("MusicValue","MusicON");
			SoundManager.Instance.mBGMusicPlayer.SetMute(false);
		}
		else if(pStatus == true)
		{
			PlayerPrefs.SetString("MusicValue","MusicOFF");
			SoundManager.Instance.mBGMusicPlayer.SetMute(true);
		}
	}
	/// <summary>
	/// Same pattern for sound effects, saved under SoundValue.
	/// </summary>
	public void SetSFXMute(bool bstatus)
	{
		if(bstatus == false)
		{
			PlayerPrefs.SetString("SoundValue","SFXON");
			SoundManager.Instance.mSoundFXPlayer.SetMute(false);
		}
		else if(bstatus == true)
		{
			PlayerPrefs.SetString("SoundValue","SFXOFF");
			SoundManager.Instance.mSoundFXPlayer.SetMute(true);
		}
	}
    /// <summary>
    /// Back does nothing while a bonus screen clone exists; otherwise it asks the external
    /// interface to quit the application.
    /// </summary>
    public override void OnBackButton()
    {
        if (GameObject.Find("BonusScreen(Clone)") != null)
        {
        }
        else
        {
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.ApplicationQuit, string.Empty, null);
        }
    }
}
