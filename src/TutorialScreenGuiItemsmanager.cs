/*
 * Tutorial screen that on Start asks the external interface for a top banner ad and logs the
 * screen to analytics; the close button and the device back button both load the main screen.
 */
using UnityEngine;

public class TutorialScreenGuiItemsmanager : GUIItemsManager {
	public Texture2D TouchImage;
	public GUIItemImage InstructionImage;
	void Start () {
		Init();
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Top_Ads,string.Empty,null);
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsScreen,"Tutorial Screen",null);
	}
	public override void OnSelectedEvent(GUIItem item)
	{
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			if(item.name == "CloseButton")
			{
				_screenManager.LoadScreen("MainScreen");
			}
		}
	}
	public override void OnBackButton (){
		_screenManager.LoadScreen("MainScreen");
	}
}
