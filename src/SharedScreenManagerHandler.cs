/*
 * Lazily builds a single ScreenManagerHandler on a new GameObject at first access. It drops the
 * reference when that object is destroyed, so the next access builds a new one.
 */
using UnityEngine;

public class SharedScreenManagerHandler
{
	static private ScreenManagerHandler _Instance = null;
	
	static public ScreenManagerHandler Instance
	{
		get
		{
			if(_Instance == null)
			{
				GameObject _GameObj = new GameObject();
				_GameObj.name = "ScreenManagerHandler";
				_Instance = _GameObj.AddComponent<ScreenManagerHandler>();
				_Instance._DestroyCallback = OnInstanceDestroyed;
			}
			return _Instance;
		}
	}
	
	static void OnInstanceDestroyed()
	{
		if(_Instance!=null)
			_Instance = null;
	}
}
