/*
 * Serializable pack unlock record: lock state, star and coin requirements, and a storage key
 * string.
 */
using UnityEngine;
[System.Serializable]
public class PackDetails  {
	public ePackLockState _PackLockState;
	public int _StarsNeededInPrevLevel;
	public int _StarsObtaineedInCurrentLevel;
	public string _PlayerPrefForStoring;
	public int _CoinsRequiredForUnlocking;
}
