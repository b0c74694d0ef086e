/*
 * The coin page of the scrolling shop: it only sets up scrolling and acts on no selection.
 */
using UnityEngine;

public class CoinsubScreenManager : ScrollAndPaging
{
	// Use this for initialization
	void Start ()
	{
		InitScroll();
	}
	
	public override void OnSelectedEvent (GUIItem item)
	{
		if (meState != eGUI_ITEMS_MANAGER_STATE.Settled || _screenManager == null)
			return;
			

	}
}
