/*
 * A rotating tray of items turned about its Y axis by dragging. On touch-down, Update cancels any
 * snap animation, highlights the item under the touch, and records the starting rotation;
 * horizontal drag then turns the tray. On release, CallBack receives the item's name if the touch
 * ended on the same item. Leftover momentum in restRotation decays each frame, and once it falls
 * below 0.3 the tray snaps to the nearest multiple of _RotationAngle through an action sequence.
 * rotateLeft and rotateRight spin the tray by setting that momentum.
 */
using UnityEngine;

public class TrayMenu : MonoBehaviour
{
	public delegate void		objectSelectedCallBack(string pString);
	public objectSelectedCallBack CallBack;
	
	/// <summary>
	/// True from touch-down until touch-up while a drag is being tracked.
	/// </summary>
	bool						mouseActive 			= false;
	
	public float				_Sensitivity			= 1.0f;
	
	public  GameObject[ ]		_TrayItemArray;
	public Camera				_ReleativeCam;
	
	/// <summary>
	/// Only the x component is read; it scales horizontal drag into yaw.
	/// </summary>
	public Vector3				motionAxis				= new Vector3(1.0f, 0.0f, 0.0f);
	public bool					mbRotateEnabled			= true;
	
	private Vector3				mvecMousePreviousPosition = Vector3.zero,
								
								mvecMouseCurrentPosition = Vector3.zero,
								
								mrotCurrentInitialRotation = Vector3.zero,
								
								mrotAddedRotation = Vector3.zero,
								
								mThrowDirection   = Vector3.zero;
								
								
	/// <summary>
	/// Rotation applied every frame through transform.Rotate after the drag ends, decaying until it
	/// drops below 0.3.
	/// </summary>
	private Vector3				restRotation			= new Vector3(0.0f, 0.0f, 0.0f);
	
	public float				rotationSpeed			= 0.1f;
								
	/// <summary>
	/// The spacing between resting angles; 72 degrees gives five stops per full turn.
	/// </summary>
	public float				_RotationAngle			= 72.0f;
	
	/// <summary>
	/// mbCanRotate blocks a second snap until the current one completes; mbWaitingForCompleteStop
	/// lets the snap start only once after motion ends.
	/// </summary>
	private bool				mbCanRotate 			= true, 
								mbWaitingForCompleteStop = true;
								
	/// <summary>
	/// When false, highlights are not changed, but CallBack still fires.
	/// </summary>
	public bool					_ButtonActionEnabled = true;
	

	/// <summary>
	/// Holds the running snap actions; destroying it cancels the snap.
	/// </summary>
	private GameObject			mAnimationObject;
	private GameObject			mCurSelectedItem;
	
	//Touch Fields
	private RaycastHit	mRaycastHit;
	public	float		_RayCastDepth 	= 4.0f;
		
	
	InputHandler _sInputHandler;
	
	
	// Use this for initialization
	void Start ()
	{
		// The main camera must carry an InputHandler.
		_sInputHandler = Camera.main.GetComponent<InputHandler>();
		mThrowDirection = Vector3.zero;
	}
	
	void OnEnable()
	{
		// A drag still open when the tray was disabled is dropped, so re-enabling does not resume
		// it.
		if(mouseActive)
		{
			mouseActive = false;
			mvecMouseCurrentPosition = _sInputHandler.touchPositions();
		}
	}	
	
	
	// Update is called once per frame
	void Update ()
	
	{		
		if(_sInputHandler.isTouchBegan())
		{
			
			// A new touch re-arms the snap and cancels any snap in progress.
			mbWaitingForCompleteStop = true;
			
			//when touch begans
			
			stopAllActions();
			
			GameObject _selectedObject = IsObjectSelected(_sInputHandler.touchPositions());
			
			if(_selectedObject != null )
			{
				mCurSelectedItem = _selectedObject;
				
				
				ChangeTexture	lChangeTextureScript = mCurSelectedItem.GetComponent<ChangeTexture>();
				
				
				if(lChangeTextureScript != null && _ButtonActionEnabled)
					lChangeTextureScript.setSelected(true);
				
			}
			
			// The rotation at touch-down is the baseline; later moves build up in
			// mrotAddedRotation against it instead of being applied one at a time.
			if(mbRotateEnabled && !mouseActive)
			{
				//touch begin
				mvecMouseCurrentPosition = _sInputHandler.touchPositions();
				mvecMousePreviousPosition = mvecMouseCurrentPosition;

				mrotCurrentInitialRotation = this.gameObject.transform.localEulerAngles;
				
				mrotAddedRotation = Vector3.zero;
				
				mThrowDirection = Vector3.zero;
				
				mouseActive = true;
			}
			
		}
		else if(_sInputHandler.isTouchEnded())
		{
			
			GameObject _selectedObject = IsObjectSelected(_sInputHandler.touchPositions());
			
			// A tap counts only if release happens over the same item that was pressed; releasing
			// elsewhere only clears the highlight.
			if(_selectedObject == mCurSelectedItem && _selectedObject!=null)
			{
				//Touch completes on the same object/button
				ChangeTexture	lChangeTextureScript = mCurSelectedItem.GetComponent<ChangeTexture>();
				
				if(lChangeTextureScript != null && _ButtonActionEnabled)
					lChangeTextureScript.setSelected(false);
				
				if(CallBack != null)
				{	
					CallBack(mCurSelectedItem.name);
					
				}
				mCurSelectedItem = null;
				
			}
			else if (mCurSelectedItem != null)
			{
				//touch ended and begin was not on the same object !!
				ChangeTexture	lChangeTextureScript = mCurSelectedItem.GetComponent<ChangeTexture>();
				
				if(lChangeTextureScript != null && _ButtonActionEnabled)
					lChangeTextureScript.setSelected(false);
				
				mCurSelectedItem = null;
			}
			
			
			if(mouseActive)
			{
				mouseActive = false;
				mvecMouseCurrentPosition = _sInputHandler.touchPositions();
			}

		}
		
		if(mouseActive)
		{
			mvecMouseCurrentPosition = _sInputHandler.touchPositions();
						
			// Movement since the last frame, scaled by _Sensitivity.
			mThrowDirection = mvecMouseCurrentPosition - mvecMousePreviousPosition;
			mThrowDirection *= _Sensitivity;
				
			if(Vector3.Magnitude(mThrowDirection)>0)
			{
				// Drag movement becomes momentum about Y: a delta of (20,4,0) with sensitivity 1
				// and rotationSpeed 0.1 gives (0.4,0.08,0), then (0,-0.4,0), which is large enough
				// to coast after release.
				restRotation = mThrowDirection * 0.2f;
				
				restRotation *= rotationSpeed;
				
				float	mtemp = restRotation.x;
				restRotation.x = 0;
				restRotation.y = -1 * mtemp;

			}

			// A delta x of 10 with motionAxis.x of 1 gives 3, which is subtracted, so dragging
			// right turns the yaw by -3 degrees.
			float	newRotation_y = mThrowDirection.x*  motionAxis.x * 0.3f;
			
			mrotAddedRotation.y -= newRotation_y;
			
			transform.localEulerAngles =  mrotCurrentInitialRotation + mrotAddedRotation;
			
			mvecMousePreviousPosition = mvecMouseCurrentPosition;
		}
		else if(restRotation.magnitude >= 0.3f)
		{
			// Each frame removes a deltaTime share of the momentum; rotateLeft's 1.5 falls below
			// 0.3 after roughly 1.6 seconds.
			restRotation = restRotation - restRotation*Time.deltaTime;
			transform.Rotate(restRotation);
			
		}
		else if(mbWaitingForCompleteStop)
		{
			// Runs once after motion stops, because the flag is cleared here.
			restRotation = Vector3.zero;
			
			mbWaitingForCompleteStop = false;
			mbCanRotate = true;
			
			settleToNearestAngle();
		}
		
	}
	
	void settleToNearestAngle()
	{
		// Works in whole degrees on the 0–360 yaw.
		int curYRotation = (int)gameObject.transform.localEulerAngles.y;
		
		
		int tempMod = curYRotation%(int)_RotationAngle;
		
		
		int tempDivide = (int)(curYRotation/_RotationAngle);
		
		
		float rotationTime = 1; 
		int cRotation = 0;
		
		// With 72 degrees, a yaw of 150 gives remainder 6 and quotient 2, so it snaps back to 144
		// over 0.3 s. A yaw of 200 gives remainder 56, so it snaps forward to 216 over 1.0 s. A
		// yaw of 340 snaps to 360.
		if(tempMod < (int)(_RotationAngle/2.0f))
		{
			rotationTime = tempMod/20.0f;
			cRotation = (int)(tempDivide*_RotationAngle);
		}
		else
		{
			rotationTime = (tempMod - _RotationAngle/2.0f)/20.0f;
			cRotation = (int)((tempDivide+1)*_RotationAngle);
		}
		
		// A zero duration, for example from an exact stop, becomes 0.1 seconds.
		if(rotationTime == 0)
			rotationTime = 0.1f;
		
		
		if(mbCanRotate)
		{
			mbCanRotate = false;
			stopAllActions();
			mAnimationObject = new GameObject();
			mAnimationObject.name = "TrayAnimation";
			CRotateFromTo mouseRotation = mAnimationObject.AddComponent<CRotateFromTo>();
			
			mouseRotation.actionWith(gameObject , gameObject.transform.localEulerAngles , new Vector3(0.0f,(float)cRotation,0.0f) , rotationTime);
			
			CCallFunc afterRotate = mAnimationObject.AddComponent<CCallFunc>();
			afterRotate.actionWithCallBack(afterRotateAnimation);
			

			// The rotation runs first, then the callback, which frees the animation object and
			// allows the next snap.
			CAction[] rotateActions = new CAction[2];

			rotateActions[0] = mouseRotation;
			rotateActions[1] = afterRotate;

			CSequence sequence = mAnimationObject.AddComponent<CSequence>();
			
			sequence.actionWithActions(rotateActions);
			sequence.runAction();
		}
	}
	
	public void rotateLeft()
	{
		// Starts a leftward coast that decays and then snaps, but only while no drag is active.
		restRotation = new Vector3(0.0f,-1.5f,0.0f);
		mbWaitingForCompleteStop = true;
		
	}
	
	public void rotateRight()
	{
		restRotation = new Vector3(0.0f,1.5f,0.0f);
		mbWaitingForCompleteStop = true;
		
	}
	
	void stopAllActions()
	{
		if(mAnimationObject != null)
		{
			Destroy(mAnimationObject);
			mAnimationObject = null;
		}
	}
	
	void afterRotateAnimation()
	{
		stopAllActions();
		mbCanRotate = true;
	}
	
	
	/**
	 * Touch
	 */
	
	GameObject IsObjectSelected(Vector3 pos)
	{
		//Origin of the ray created is camera's position not the touch's position so we need to give camera position as the ray's origin in touch screen
		
		
		Ray ray = _ReleativeCam.ScreenPointToRay(pos);
		
		// Only the first collider within _RayCastDepth is checked.
		ray.origin =  _ReleativeCam.transform.position;
		
		if (Physics.Raycast (
			ray,
			out mRaycastHit,	
			_RayCastDepth) )
		{
			Debug.DrawLine(ray.origin, ray.origin + ray.direction*_RayCastDepth);

			int i = 0;
			// The hit counts only if it is one of the tray items; an unlisted collider in front
			// returns null.
			for(i=0; i < _TrayItemArray.Length; i++)
			{
				if(mRaycastHit.collider.gameObject == _TrayItemArray[i]){	
					return _TrayItemArray[i];
				}
			}
		
		}
		
		
		return null;

		
	}
	
	
}
