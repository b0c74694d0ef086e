/*
 * Once at Start, sets the object's X and/or Y local scale to the camera's visible width and height
 * at nearClipPlane plus depth; axes not flagged, and Z, keep their scale.
 */
using UnityEngine;
 
public class SetFront : MonoBehaviour
{
	public bool _SetXScale;
	
	public bool _SetYScale;
	
	public GameObject activeCamera;
	
	private float XscaleFActor;
	
	private float YscaleFactor;
	
	public float depth = 5;
	
	void Start()
	{
		float frustumHeight;
		
		float distanceFromCam = activeCamera.camera.nearClipPlane + depth;
			
		// Example: fov 60 at distance 5.3 gives 2 × tan(30°) × 5.3 ≈ 6.12.
		frustumHeight = Mathf.Tan(activeCamera.camera.fieldOfView * Mathf.Deg2Rad * 0.5f) * distanceFromCam * 2f;
			
		if(_SetXScale)
		{
			XscaleFActor = frustumHeight * activeCamera.camera.aspect;
		}
		else
		{
			XscaleFActor = transform.localScale.x;
		}
		
		if(_SetYScale)
		{
			YscaleFactor = frustumHeight;
		}
		else
		{
			YscaleFactor = transform.localScale.y;
		}
		
		transform.localScale = new Vector3(XscaleFActor, YscaleFactor, transform.localScale.z);
	}
}
