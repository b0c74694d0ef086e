/*
 * Each physics step, moves the chosen local scale axis by RotationSpeed toward the negation of its
 * start value, then flips the target, so the object narrows through zero, mirrors, and swings
 * between +s and -s.
 */
using UnityEngine;
 
public class TextureRotation : MonoBehaviour
{
	private Vector2 currentScale;
	
	public float RotationSpeed = 0.002f;
	
	public ROTATIONTYPE _ROTATIONTYPE;
	
	private float targetValue;
	
	private Transform mytransform;
	
	public enum ROTATIONTYPE
	{
		XAXISROT,
		YAXISROT
	}
	
	void Start()
	{
		mytransform = transform;
		
		currentScale = new Vector2(transform.localScale.x, transform.localScale.y);
		
		switch(_ROTATIONTYPE)
		{
			case ROTATIONTYPE.XAXISROT:
				targetValue = -currentScale.x;
				break;
			
			case ROTATIONTYPE.YAXISROT:
				targetValue = -currentScale.y;
				break;
		}
	}
	
	void FixedUpdate()
	{
		switch(_ROTATIONTYPE)
		{
			case ROTATIONTYPE.XAXISROT:
				mytransform.localScale = new Vector3(Mathf.MoveTowards(mytransform.localScale.x, targetValue, RotationSpeed), mytransform.localScale.y, mytransform.localScale.z);
				// Exact equality works because MoveTowards returns the target itself on arrival;
				// scale 1 at speed 0.002 reaches -1 after about 1000 steps.
				if(mytransform.localScale.x == targetValue)
					targetValue = -targetValue;
				break;
			
			case ROTATIONTYPE.YAXISROT:
				mytransform.localScale = new Vector3(mytransform.localScale.x, Mathf.MoveTowards(mytransform.localScale.y, targetValue, RotationSpeed), mytransform.localScale.z);
				if(mytransform.localScale.y == targetValue)
					targetValue = -targetValue;
				break;
		}
	}
}
