using UnityEngine;

/// <summary>
/// The tutorial pointer that BonusObjectsCreator creates and points at an object.
/// </summary>
public class TutorialHandler : MonoBehaviour
{
	private Transform mTarget;

	/// <summary>
	/// The arrow goes to its TutorialMovement's _PosToCreate from the target, turned to
	/// _AnglesToCreate, and pulses there until the target is gone.
	/// </summary>
	public void setTarget(Transform target)
	{
		TutorialValues lValues = GetComponent<TutorialMovement>()._TutorialValues;
		mTarget = target;
		transform.position = target.position + lValues._PosToCreate;
		transform.eulerAngles = lValues._AnglesToCreate;
	}

	void FixedUpdate()
	{
		if(mTarget == null)
			Destroy(gameObject);
	}
}
