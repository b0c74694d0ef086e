using UnityEngine;
using System.Collections;

/// <summary>
/// The spin wheel of the bonus screen, on the same object as its BonusHandler. A spin takes one of
/// the "RemainingSpins", turns the wheel for _SpinTime seconds and stops on a slot picked at
/// random, whose prize it gives. After the last spin the BonusHandler counts down to the next free
/// spins.
/// </summary>
public class DailyBonusHandler : MonoBehaviour
{
	public static DailyBonusHandler mInstance;

	/// <summary>
	/// Set by the bonus screen; BonusHandler writes the countdown into its _TimerCount.
	/// </summary>
	public BonusScreenGUIItemsmanager _BonusScreenGUIItemsmanager;

	/// <summary>
	/// The slots around the wheel; slot i stops at the pointer when the wheel is turned by
	/// i * 360 / length degrees.
	/// </summary>
	public SpinWheelElements[] _SpinWheelElements;
	public float _SpinTime = 3.0f;
	public int _SpinTurns = 4;

	void Awake()
	{
		mInstance = this;
	}

	/// <summary>
	/// Called by BonusHandler when the countdown to the free spins is over: 3 spins, and the
	/// screen may spin again.
	/// </summary>
	public void ActivateSpinsAfterTimer()
	{
		PlayerPrefs.SetInt("RemainingSpins", 3);
		_BonusScreenGUIItemsmanager._RaminingSpins.text = "Remaining\nSpins :3";
		_BonusScreenGUIItemsmanager._TimerCount.text = string.Empty;
		_BonusScreenGUIItemsmanager.EnableSpinButton();
	}

	/// <summary>
	/// Called by the bonus screen when the player spins the wheel.
	/// </summary>
	public void spinSelected()
	{
		PlayerPrefs.SetInt("RemainingSpins", PlayerPrefs.GetInt("RemainingSpins") - 1);
		StartCoroutine(spinWheel(Random.Range(0, _SpinWheelElements.Length)));
	}

	/// <summary>
	/// Whole turns and then the slot's angle, slowing down to a stop.
	/// </summary>
	IEnumerator spinWheel(int pSlot)
	{
		float lSlotAngle = pSlot * 360.0f / _SpinWheelElements.Length;
		float lTime = 0.0f;
		while(lTime < _SpinTime)
		{
			float lLeft = 1.0f - lTime / _SpinTime;
			transform.localEulerAngles = new Vector3(0.0f, 0.0f, (360.0f * _SpinTurns + lSlotAngle) * (1.0f - lLeft * lLeft));
			lTime += Time.deltaTime;
			yield return null;
		}
		transform.localEulerAngles = new Vector3(0.0f, 0.0f, lSlotAngle);
		giveBonus(_SpinWheelElements[pSlot]);
	}

	/// <summary>
	/// Chips add coins, FreeSpin adds spins, NullBofnus gives nothing. With no spin left the free
	/// spins go off and the countdown starts.
	/// </summary>
	void giveBonus(SpinWheelElements pSlot)
	{
		int lSpins = PlayerPrefs.GetInt("RemainingSpins");
		if(pSlot.mSpinWheelElementType == SpinWheelElementType.Chips)
		{
			GameManager.instance.scrPlayerManager.SetTotalCoinStatus(eOperation.Add, pSlot.SpinWheelElementValue);
			_BonusScreenGUIItemsmanager._CollectedCoins.text = "You won " + pSlot.SpinWheelElementValue + " coins";
		}
		else if(pSlot.mSpinWheelElementType == SpinWheelElementType.FreeSpin)
		{
			lSpins += pSlot.SpinWheelElementValue;
			PlayerPrefs.SetInt("RemainingSpins", lSpins);
			_BonusScreenGUIItemsmanager._CollectedCoins.text = "You won " + pSlot.SpinWheelElementValue + " free spin";
		}
		else
		{
			_BonusScreenGUIItemsmanager._CollectedCoins.text = "No bonus";
		}
		_BonusScreenGUIItemsmanager._RaminingSpins.text = "Remaining\nSpins :" + lSpins;
		if(lSpins == 0)
			GetComponent<BonusHandler>().resetTimer();
		_BonusScreenGUIItemsmanager.EnableSpinButton();
	}
}
