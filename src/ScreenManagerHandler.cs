/*
 * A registry of screen-manager objects that decides which of them receive input. Add and Remove
 * keep the list free of duplicates and keep the count in step with it. Input goes either to every
 * manager whose group is named in a given list or only to the most recently added one. On
 * destruction, the registered callback is invoked.
 */
using UnityEngine;
using System.Collections;

public class ScreenManagerHandler : MonoBehaviour {

	//Destroy callback delegate
	public delegate void OnDestroyCallback();
	/// <summary>
	/// Called from OnDestroy; SharedScreenManagerHandler uses it to forget its cached instance.
	/// </summary>
	public OnDestroyCallback _DestroyCallback;
	
	/// <summary>
	/// Matches the list length only while it is changed solely through AddScreenManager and
	/// RemoveScreenManager.
	/// </summary>
	public int _ScreenManagerCount ;
	System.Collections.ArrayList _ScreenManagerArray = new System.Collections.ArrayList();
	
	// Use this for initialization
	void Start ()
	{
	}
	
	public void AddScreenManager(GameObject pScreenManager)
	{
		bool _IsPresent = false;
		// A linear scan, so adding the same object twice registers it once and counts it once.
		foreach(GameObject ScreenManager in _ScreenManagerArray)
		{
			if(ScreenManager == pScreenManager)
			{
				_IsPresent = true;
			}
		}
		
		if(_IsPresent == false)
		{
			_ScreenManagerCount++;
			_ScreenManagerArray.Add(pScreenManager);
		}
		
	}
	
	public void RemoveScreenManager(GameObject pScreenManager)
	{
		bool _IsPresent = false;
		foreach(GameObject ScreenManager in _ScreenManagerArray)
		{
			if(ScreenManager == pScreenManager)
			{
				_IsPresent = true;
			}
		}
		
		if(_IsPresent)
		{
			_ScreenManagerCount--;
			// Removing an object that was never added changes nothing.
			_ScreenManagerArray.Remove(pScreenManager);			
		}
	}
	
	public void SetActiveScreenManagerGroup(string[] pGroups)
	{
		foreach(GameObject ScreenManager in _ScreenManagerArray)
		{
			
			// Every registered object must carry a ScreenManager component, or the group check
			// below throws.
			ScreenManager mScreenManager = ScreenManager.GetComponent<ScreenManager>() ;	
			bool bEnableInput = false;
			//check whether it matches any of the given groups
			for(int i=0; i<pGroups.Length; i++)
			{
				// With groups {"HUD","Popup"}, a manager in "Popup" is enabled and one in "Menu"
				// is disabled. An empty array disables every manager.
				if(mScreenManager._ScreenManagerGroup == pGroups[i])
				{
					bEnableInput = true;
				}
			}
			
			if(bEnableInput == true)
				ScreenManager.GetComponent<ScreenManager>().EnableInput();	
			else
				ScreenManager.GetComponent<ScreenManager>().DisableInput();	
		}
	}
	
	public void SetActiveTheLastScreenManager()
	{
		int _Count = _ScreenManagerArray.Count;
		int _index = 0;
		foreach(GameObject ScreenManager in _ScreenManagerArray)
		{
			// Only the entry added last gets input: with three registered, the one at index 2 is
			// enabled and the other two are disabled. An empty list does nothing.
			if(_index == _Count-1)
				ScreenManager.GetComponent<ScreenManager>().EnableInput();
			else
				ScreenManager.GetComponent<ScreenManager>().DisableInput();	
			_index++;	
		}
	}
	
	void OnDestroy()
	{
		if(_DestroyCallback != null)
			_DestroyCallback();
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
