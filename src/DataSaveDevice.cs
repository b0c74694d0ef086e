/*
 * On Awake, unless the firstTime key already reads 1, seeds first-run PlayerPrefs (the flag, three
 * spins, bonus spins on) and resets ApplicationTimer; a missing int key reads as 0, so a first
 * launch takes that branch. The other methods are thin PlayerPrefs wrappers.
 */
using UnityEngine;

public class DataSaveDevice : MonoBehaviour {
	public int firstTime;
	void Awake()
	{
		if(getIntDataFromDevice("firstTime") != 1)
		{
			firstTime = 0;
			saveIntDataInDevice("firstTime",1);
			PlayerPrefs.SetInt("RemainingSpins",3);
			saveIntDataInDevice("ISBonusSpinsActive",1);
			ApplicationTimer.resetSavedTimer();
		}
		else if(getIntDataFromDevice("firstTime")==1)
		{
			firstTime = 1;
		}
	}
	public void saveStringDataInDevice(string key , string id)
	{
		PlayerPrefs.SetString(key,id); 
	}
	
	public void saveIntDataInDevice(string key , int id)
	{
		PlayerPrefs.SetInt(key,id);
	}
	public int getIntDataFromDevice(string key)
	{
		return PlayerPrefs.GetInt(key);
	}
	public string getStringDataFromDevice(string key)
	{
		return PlayerPrefs.GetString(key);
	}


}
