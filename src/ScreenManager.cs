using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Shows one screen at a time: a prefab from Resources with a GUIItemsManager on its root, made a
/// child of this object. It registers with SharedScreenManagerHandler, and each time a manager
/// with a group is added or removed only the newest one takes input. The back key goes to the
/// newest screen that takes input and handles it.
/// </summary>
public class ScreenManager : MonoBehaviour
{
	public string _ScreenManagerGroup;
	
	/// <summary>
	/// Resources name of the screen loaded in Start, unless a screen is already there. Empty: none.
	/// </summary>
	public string _FirstScreen;
	
	/// <summary>
	/// The screen shown now; null when there is none or it is leaving.
	/// </summary>
	public GameObject _CurrentScreen;
	
	private bool mbInputEnabled = true;
	private bool mbClosing = false;
	private ScreenManagerHandler mHandler;
	
	/// <summary>
	/// Live managers in creation order, the same order as the handler's list.
	/// </summary>
	private static List<ScreenManager> sLiveManagers = new List<ScreenManager>();
	private static int siBackKeyFrame = -1;
	
	void Awake()
	{
		sLiveManagers.Add(this);
		mHandler = SharedScreenManagerHandler.Instance;
		mHandler.AddScreenManager(gameObject);
		// A manager without a group is a screen's sub-screen manager: it takes input beside the
		// managers that have it, and leaves their input as it is when it goes.
		if(!string.IsNullOrEmpty(_ScreenManagerGroup))
			mHandler.SetActiveTheLastScreenManager();
		
		// A screen placed in the manager's prefab is its first screen.
		GUIItemsManager lScreen = GetComponentInChildren<GUIItemsManager>();
		if(lScreen != null && lScreen.gameObject != gameObject)
		{
			_CurrentScreen = lScreen.gameObject;
			lScreen._screenManager = this;
		}
	}
	
	void Start()
	{
		if(_CurrentScreen == null && !string.IsNullOrEmpty(_FirstScreen))
			LoadScreen(_FirstScreen);
	}
	
	/// <summary>
	/// The current screen exits and the prefab named pScreenName becomes the current screen,
	/// keeping the clone name ("MainScreen(Clone)").
	/// </summary>
	public void LoadScreen(string pScreenName)
	{
		GameObject lPrefab = Resources.Load(pScreenName) as GameObject;
		exitCurrentScreen();
		
		GameObject lScreen = Instantiate(lPrefab) as GameObject;
		lScreen.transform.parent = transform;
		_CurrentScreen = lScreen;
		GUIItemsManager lManager = lScreen.GetComponent<GUIItemsManager>();
		if(lManager != null)
			lManager._screenManager = this;
	}
	
	/// <summary>
	/// The current screen exits, then this manager's object is destroyed.
	/// </summary>
	public void closeScreenManager()
	{
		if(mbClosing)
			return;
		mbClosing = true;
		StartCoroutine(CloseAfterExit(exitCurrentScreen()));
	}
	
	IEnumerator CloseAfterExit(GUIItemsManager pScreen)
	{
		while(pScreen != null && pScreen.State != eGUI_ITEMS_MANAGER_STATE.Exited)
			yield return null;
		Destroy(gameObject);
	}
	
	/// <summary>
	/// Starts the current screen's exit and returns its GUIItemsManager. A screen without one is
	/// destroyed at once.
	/// </summary>
	GUIItemsManager exitCurrentScreen()
	{
		GUIItemsManager lManager = null;
		if(_CurrentScreen != null)
		{
			lManager = _CurrentScreen.GetComponent<GUIItemsManager>();
			if(lManager != null)
				lManager.State = eGUI_ITEMS_MANAGER_STATE.Exiting;
			else
				Destroy(_CurrentScreen);
		}
		_CurrentScreen = null;
		return lManager;
	}
	
	public void EnableInput()
	{
		mbInputEnabled = true;
	}
	
	public void DisableInput()
	{
		mbInputEnabled = false;
	}
	
	public bool isInputEnabled()
	{
		return mbInputEnabled;
	}
	
	void Update()
	{
		// Every manager sees the key; the frame guard lets one press reach one screen.
		if(Input.GetKeyDown(KeyCode.Escape) && siBackKeyFrame != Time.frameCount)
		{
			siBackKeyFrame = Time.frameCount;
			sendBackKey();
		}
	}
	
	/// <summary>
	/// From the newest manager down, among those taking input with an active screen: a screen still
	/// entering or leaving drops the press, a screen that handles it ends the search, and a screen
	/// that leaves it to the base passes it to the next one.
	/// </summary>
	static void sendBackKey()
	{
		for(int i = sLiveManagers.Count - 1; i >= 0; i--)
		{
			ScreenManager lManager = sLiveManagers[i];
			if(lManager == null || !lManager.mbInputEnabled || lManager._CurrentScreen == null || !lManager._CurrentScreen.activeInHierarchy)
				continue;
			GUIItemsManager lScreen = lManager._CurrentScreen.GetComponent<GUIItemsManager>();
			if(lScreen == null)
				continue;
			if(lScreen.State != eGUI_ITEMS_MANAGER_STATE.Settled)
				return;
			if(lScreen.handleBackButton())
				return;
		}
	}
	
	/// <summary>
	/// Leaves the handler's list; the newest remaining manager then takes input, and the others keep
	/// theirs as callers left it. While a scene is torn down (another manager or the handler already
	/// gone) input is left alone.
	/// </summary>
	void OnDestroy()
	{
		sLiveManagers.Remove(this);
		if(sLiveManagers.Count == 0)
			siBackKeyFrame = -1;
		if(mHandler == null)
			return;
		mHandler.RemoveScreenManager(gameObject);
		if(string.IsNullOrEmpty(_ScreenManagerGroup))
			return;
		for(int i = 0; i < sLiveManagers.Count; i++)
		{
			if(sLiveManagers[i] == null)
				return;
		}
		for(int i = sLiveManagers.Count - 1; i >= 0; i--)
		{
			if(!string.IsNullOrEmpty(sLiveManagers[i]._ScreenManagerGroup))
			{
				sLiveManagers[i].EnableInput();
				return;
			}
		}
	}
}
