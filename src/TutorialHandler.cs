using UnityEngine;

/// <summary>
/// The tutorial pointer that BonusObjectsCreator creates and points at an object.
/// </summary>
public class TutorialHandler : MonoBehaviour
{
	public void setTarget(Transform target)
	{
	}
}
