/*
 * Serializable settings for one spin-wheel slot, holding a prize prefab, type, amount and count
 * label; new slots default to zero chips.
 */
using UnityEngine;
[System.Serializable]
public class SpinWheelElements
{
	public GameObject _BonusItemPrefab;
	
	public SpinWheelElementType mSpinWheelElementType;
	public int SpinWheelElementValue ;
	
	public TextMesh SpinWheelCountText;
	
	public SpinWheelElements()
	{
		mSpinWheelElementType = SpinWheelElementType.Chips;
		SpinWheelElementValue = 0;
	}
}
