/*
 * Moves the scene-selection tray to a fixed height and turns tray touches, by object name, into
 * scene-select or play calls on MainScreenGUIItemsManager; it also applies the IND unlock to game
 * state and the tray's textures.
 */
using UnityEngine;

public class MenuTrayDelegate : MonoBehaviour 
{
	
	private TrayMenu mTrayMenu;
	public MainScreenGUIItemsManager _sMainScreen;
	public GameObject _IndianTray;
	public Texture _LockedTexture;
	public Texture _UnlockedTexture;
	public Texture _pressedTexture;
	private Transform mytransform;
	
	/// <summary>
	/// Target y in world units; FixedUpdate moves toward it at fSpeed units per second.
	/// </summary>
	private float fPosToReach = 12.0f;
	private float fSpeed = 10.0f;
	private Vector3 mvTempPos = new Vector3(0,0,0);

	// Use this for initialization
	void Start () 
	{
		mTrayMenu = gameObject.GetComponent<TrayMenu>();
		mTrayMenu.CallBack = new TrayMenu.objectSelectedCallBack(trayMenuCallBack);
		mytransform = transform;
		if(PlayerPrefs.GetInt("IndiaStatus") == 1)
		{
			unlockIndia();
		}
	}
	void FixedUpdate ()
	{
		if(mytransform.position.y != fPosToReach)
		{	
			// MoveTowards never overshoots, so y lands exactly on 12 and the equality test stops
			// further moves. Example: starting from y 0 it takes 1.2 seconds.
			mvTempPos.Set(mytransform.position.x, Mathf.MoveTowards(mytransform.position.y, fPosToReach, fSpeed * Time.deltaTime), mytransform.position.z);
			mytransform.position = mvTempPos;
		}
	}
	
	private void trayMenuCallBack(string objectSelected)
	{
		if(objectSelected == "SA")
		{
			_sMainScreen.SetSceneIndex(1);
		}
		else if(objectSelected == "WI")
		{
			_sMainScreen.SetSceneIndex(2);
		}
		else if(objectSelected == "India")
		{
			_sMainScreen.SetSceneIndex(3);
		}
		else if(objectSelected == "SAPlay")
		{
			_sMainScreen.PlaySceneIndex(1);
		}
		else if(objectSelected == "WIPlay")
		{
			_sMainScreen.PlaySceneIndex(2);
		}
		else if(objectSelected == "IndiaPlay")
		{
			_sMainScreen.PlaySceneIndex(3);
		}
		else if(objectSelected == "More")
		{
			_sMainScreen.PlaySceneIndex(4);
		}
	}
	
	/// <summary>
	/// Also called right after a purchase; it updates game state and swaps the IND tray's normal,
	/// selected and disabled textures.
	/// </summary>
	public void unlockIndia()
	{
		GameManager.instance._CountryStatus[(int)COUNTRY.IND].eStadiumStatusType = eStadiumStatus.unLocked;
		_IndianTray.renderer.material.mainTexture = _UnlockedTexture;
		_IndianTray.GetComponent<ChangeTexture>()._NormalTexture = _UnlockedTexture;
		_IndianTray.GetComponent<ChangeTexture>()._SelectedTexture = _pressedTexture;
		_IndianTray.GetComponent<ChangeTexture>()._DisabledTexture = _pressedTexture;
	}
}
