/*
 * Serializable record with the same per-star coin rewards and play-coin cost fields.
 */
using UnityEngine;

[System.Serializable]
public class CoinDetailsReplayTime  {

	public string Name;
	public int CoinValue1StarAchieved;
	public int CoinValue2StarAchieved;
	public int CoinValue3StarAchieved;
	public int PlayCoinReq;

	
}
