using UnityEngine;

/// <summary>
/// The spin wheel of the bonus screen, on the same object as its BonusHandler.
/// </summary>
public class DailyBonusHandler : MonoBehaviour
{
	public static DailyBonusHandler mInstance;

	/// <summary>
	/// Set by the bonus screen; BonusHandler writes the countdown into its _TimerCount.
	/// </summary>
	public BonusScreenGUIItemsmanager _BonusScreenGUIItemsmanager;

	void Awake()
	{
		mInstance = this;
	}

	/// <summary>
	/// Called by BonusHandler when the countdown to the free spins is over.
	/// </summary>
	public void ActivateSpinsAfterTimer()
	{
	}

	/// <summary>
	/// Called by the bonus screen when the player spins the wheel.
	/// </summary>
	public void spinSelected()
	{
	}
}
