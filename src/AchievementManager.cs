/*
 * Holds an inspector-editable array of named achievements, each carrying an achieved or unachieved
 * status.
 */
using UnityEngine;

public class AchievementManager : MonoBehaviour {
	
	public Achievement[] AchievementType; 

	// Use this for initialization
	void Start () {
	}

	/// <summary>
	/// Serializable so each entry appears in the inspector.
	/// </summary>
	[System.Serializable]
	public class Achievement
	{
		public enum eStatus
		{
			UnAchieved,
			Achieved 
		}
		public string AchievementName;
		public eStatus eStatusType;
	}
	
	public void CheckAchievementUnlock()
	{

	}
}
