using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Base of every screen script; it sits on the screen's root object. Init collects the GUIItems
/// below it and plays the entry (_fEntryTime), after which the screen is Settled and a tap on an
/// item calls OnSelectedEvent. Setting State to Exiting plays the exit (_fExitTime), then calls
/// onExitCompleteCallBack if set, or else destroys the screen. Nothing moves during either.
/// </summary>
public class GUIItemsManager : MonoBehaviour
{
	public delegate void actionComplete();
	
	/// <summary>
	/// Called instead of destroying the screen when its exit ends.
	/// </summary>
	public actionComplete onExitCompleteCallBack;
	
	/// <summary>
	/// The manager that loaded this screen, set before Start. Null for a screen instantiated by
	/// other means; such a screen takes taps but never the back key.
	/// </summary>
	public ScreenManager _screenManager;
	
	public float _fEntryTime = 0.2f;
	public float _fExitTime = 0.2f;
	
	protected eGUI_ITEMS_MANAGER_STATE meState = eGUI_ITEMS_MANAGER_STATE.Entering;
	
	private List<GUIItem> mItems = new List<GUIItem>();
	private List<GUIItemButton> mTabs = new List<GUIItemButton>();
	
	private GUIItem mPressedItem;
	private bool mbTouchTracked = false;
	private Vector3 mvTouchStart;
	
	/// <summary>
	/// Set by the base OnBackButton, so that an unhandled back press goes to the screen below.
	/// </summary>
	private bool mbBackIgnored = false;
	
	/// <summary>
	/// Setting Exiting once starts the exit; later settings of Exiting are ignored. Other values
	/// are stored as they are.
	/// </summary>
	public eGUI_ITEMS_MANAGER_STATE State
	{
		get
		{
			return meState;
		}
		set
		{
			if(value == eGUI_ITEMS_MANAGER_STATE.Exiting)
			{
				if(meState == eGUI_ITEMS_MANAGER_STATE.Exiting || meState == eGUI_ITEMS_MANAGER_STATE.Exited)
					return;
				meState = eGUI_ITEMS_MANAGER_STATE.Exiting;
				StartCoroutine(ExitAnimation());
			}
			else
			{
				meState = value;
			}
		}
	}
	
	/// <summary>
	/// Collects every GUIItem below this object, active or not, except those under a nested
	/// GUIItemsManager, and starts the entry. Subclasses call it from Start.
	/// </summary>
	protected void Init()
	{
		mItems.Clear();
		GUIItem[] lItems = GetComponentsInChildren<GUIItem>(true);
		for(int i = 0; i < lItems.Length; i++)
		{
			Transform lParent = lItems[i].transform;
			while(lParent != null && lParent.GetComponent<GUIItemsManager>() == null)
				lParent = lParent.parent;
			if(lParent == transform)
				mItems.Add(lItems[i]);
		}
		// A screen told to exit before its Start keeps exiting.
		if(meState != eGUI_ITEMS_MANAGER_STATE.Entering)
			return;
		// A coroutine, so the entry also ends for a screen that disables itself meanwhile.
		StartCoroutine(EntryAnimation());
	}
	
	IEnumerator EntryAnimation()
	{
		yield return new WaitForSeconds(_fEntryTime);
		if(meState == eGUI_ITEMS_MANAGER_STATE.Entering)
		{
			meState = eGUI_ITEMS_MANAGER_STATE.Settled;
			OnEntryAnimationCompleted();
		}
	}
	
	IEnumerator ExitAnimation()
	{
		yield return new WaitForSeconds(_fExitTime);
		OnExitAnimationCompleted();
		meState = eGUI_ITEMS_MANAGER_STATE.Exited;
		if(onExitCompleteCallBack != null)
			onExitCompleteCallBack();
		else
			Destroy(gameObject);
	}
	
	/// <summary>
	/// Registers a collected item by name as the next tab; tabs are numbered from 0 in call order.
	/// </summary>
	protected void setAsTabButton(string pItemName)
	{
		for(int i = 0; i < mItems.Count; i++)
		{
			if(mItems[i].name == pItemName && mItems[i] is GUIItemButton)
			{
				mTabs.Add((GUIItemButton)mItems[i]);
				return;
			}
		}
	}
	
	/// <summary>
	/// An active tab shows its selected texture and ignores taps; an inactive one is a normal button.
	/// </summary>
	protected void setTabButtonActive(int pTabIndex, bool pbActive)
	{
		mTabs[pTabIndex].setSelected(pbActive);
	}
	
	/// <summary>
	/// Taps count while Settled, and while the screen manager, if any, takes input.
	/// </summary>
	bool takesInput()
	{
		return meState == eGUI_ITEMS_MANAGER_STATE.Settled && (_screenManager == null || _screenManager.isInputEnabled());
	}
	
	/// <summary>
	/// The item at a screen point: a button before a text or an image, then the highest z. Active
	/// tabs are skipped.
	/// </summary>
	GUIItem itemAt(Vector3 pScreenPoint)
	{
		GUIItem lBest = null;
		for(int i = 0; i < mItems.Count; i++)
		{
			GUIItem lItem = mItems[i];
			if(lItem == null || !lItem.isHit(pScreenPoint))
				continue;
			if(lItem is GUIItemButton && ((GUIItemButton)lItem).isSelected())
				continue;
			if(lBest == null)
			{
				lBest = lItem;
				continue;
			}
			bool lbButton = lItem is GUIItemButton;
			bool lbBestButton = lBest is GUIItemButton;
			if((lbButton && !lbBestButton) || (lbButton == lbBestButton && lItem.transform.position.z > lBest.transform.position.z))
				lBest = lItem;
		}
		return lBest;
	}
	
	/// <summary>
	/// A tap is a touch that goes down and up on the same item. LateUpdate is used because
	/// subclasses have their own Update.
	/// </summary>
	void LateUpdate()
	{
		if(Input.touchCount == 0)
			return;
		
		Touch lTouch = Input.GetTouch(0);
		Vector3 lPoint = new Vector3(lTouch.position.x, lTouch.position.y, 0.0f);
		
		if(lTouch.phase == TouchPhase.Began)
		{
			mPressedItem = null;
			mbTouchTracked = takesInput();
			mvTouchStart = lPoint;
			if(mbTouchTracked)
			{
				mPressedItem = itemAt(lPoint);
				if(mPressedItem is GUIItemButton)
					((GUIItemButton)mPressedItem).setHover(true);
			}
		}
		else if(lTouch.phase == TouchPhase.Ended || lTouch.phase == TouchPhase.Canceled)
		{
			GUIItem lPressed = mPressedItem;
			bool lbTracked = mbTouchTracked;
			mPressedItem = null;
			mbTouchTracked = false;
			
			if(lPressed is GUIItemButton)
				((GUIItemButton)lPressed).setHover(false);
			if(!lbTracked || !takesInput())
				return;
			if(OnTouchReleased(lPoint - mvTouchStart))
				return;
			if(lTouch.phase == TouchPhase.Ended && lPressed != null && itemAt(lPoint) == lPressed)
				OnSelectedEvent(lPressed);
		}
	}
	
	/// <summary>
	/// Called with the touch's total movement when a tracked touch lifts. Returning true means the
	/// touch was a drag, not a tap.
	/// </summary>
	protected virtual bool OnTouchReleased(Vector3 pDrag)
	{
		return false;
	}
	
	/// <summary>
	/// Calls OnBackButton and tells whether the screen handled it (did not leave it to the base).
	/// </summary>
	public bool handleBackButton()
	{
		mbBackIgnored = false;
		OnBackButton();
		return !mbBackIgnored;
	}
	
	/// <summary>
	/// The base ignores the back key, which then goes to the next screen down.
	/// </summary>
	public virtual void OnBackButton()
	{
		mbBackIgnored = true;
	}
	
	public virtual void OnEntryAnimationCompleted()
	{
	}
	
	public virtual void OnExitAnimationCompleted()
	{
	}
	
	public virtual void OnSelectedEvent(GUIItem item)
	{
	}
}
