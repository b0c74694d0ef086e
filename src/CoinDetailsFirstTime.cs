/*
 * Serializable record of a level's per-star coin rewards and play-coin cost.
 */
using UnityEngine;

[System.Serializable]
public class CoinDetailsFirstTime  {

	public string Name;
	public int CoinValue1StarAchieved;
	public int CoinValue2StarAchieved;
	public int CoinValue3StarAchieved;
	public int PlayCoinReq;

	
}
