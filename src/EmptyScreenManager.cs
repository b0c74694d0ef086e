/*
 * Screen with no selectable items: Start initializes it and hides banner ads, and selections
 * change nothing.
 */
using UnityEngine;


public class EmptyScreenManager : GUIItemsManager 
{
	private void Start()
	{
		Init();
		ExternalInterfaceHandler.Instance.SendRequest(
			eEXTERNAL_REQ_TYPE.Hide_Banner_Ads,
			string.Empty, 
			null
		);
	}
	
	public override void OnSelectedEvent (GUIItem item)
	{
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled  && _screenManager != null)
		{
		}
	}
	
}
