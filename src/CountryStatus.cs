using UnityEngine;

/// <summary>
/// Stadium state of one country, set in the inspector. GameManager._CountryStatus is indexed like
/// COUNTRY (2 = IND).
/// </summary>
[System.Serializable]
public class CountryStatus
{
	public eStadiumStatus eStadiumStatusType;
}
