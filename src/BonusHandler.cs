/*
 * Counts down to the next bonus spin and remembers whether a bonus is waiting, using the
 * ISBonusSpinsActive PlayerPrefs key so the state survives restarts. Start calls checkBonusState,
 * which marks the bonus ready or seeds the countdown with the time still left, based on
 * PlayerPrefs and the elapsed time reported by ApplicationTimer. While no bonus is active, Update
 * ticks the countdown every frame and writes it as hh:mm:ss to the timer text of either
 * MainScreenGUIItemsManager or DailyBonusHandler, chosen by _IsMainMenu. When the countdown runs
 * out, activateClaimBonus sets the flag and hands off to that same component. resetTimer clears
 * the flag and restarts both the countdown and ApplicationTimer's saved time.
 */
using UnityEngine;
public class BonusHandler : MonoBehaviour
{


	public int BonusChipsCount;

	/// <summary>
	/// The wait between bonuses; checkBonusState compares elapsed time against these fields one at
	/// a time, hours first.
	/// </summary>
	public int MinHoursToBonus ;
	public int MinMinutesToBonus ;
	public int MinSecondsToBonus ;


	
	/// <summary>
	/// Time left before the bonus; seconds is a float so Update can subtract Time.deltaTime from
	/// it, and the display floors it.
	/// </summary>
	public int timerHours;
	public int timerMinutes;
	public float timerSeconds;

	public bool isBonusActive;

	/// <summary>
	/// When true, the timer text and the activation go to MainScreenGUIItemsManager on this object;
	/// otherwise they go to DailyBonusHandler.
	/// </summary>
	public bool _IsMainMenu;

	void Start()
	{
		checkBonusState();
	}

	public void resetTimer()
	{
		PlayerPrefs.SetInt("ISBonusSpinsActive",0);
		isBonusActive = false;
		timerHours = MinHoursToBonus;
		timerMinutes = MinMinutesToBonus;
		timerSeconds = MinSecondsToBonus;
		// Restarting the saved timer makes the next checkBonusState measure elapsed time from this
		// moment.
		ApplicationTimer.resetSavedTimer();
	}

	void Update ()
	{
		//manage timings

		//hour-minute-second
		//12   -	34	-	56



		if(isBonusActive == false)
		{
			timerSeconds -= Time.deltaTime;
			
			// Seconds below zero roll over to 60 and borrow a minute, and minutes below zero roll
			// over to 59 and borrow an hour, so one tick at 1:00:00 leaves 0:59:60.
			if (timerSeconds < 0)
			{
				timerSeconds = 60;
				timerMinutes -= 1;
				
				if(timerMinutes < 0)
				{
					timerMinutes = 59;
					timerHours -= 1;
					
					// The countdown is finished only when hours would go negative; the return
					// skips drawing on that frame.
					if(timerHours < 0)
					{
						timerSeconds = 0;
						timerMinutes = 0;
						timerHours = 0;
						activateClaimBonus();
						
						return;
					}
				}
			}

			// Each part is padded to two digits, and seconds are floored, so 9.7 is shown as 09.
			string hours = (timerHours < 10 ? "0" : string.Empty) + timerHours; 
			string minutes = (timerMinutes < 10 ? "0" : string.Empty) + timerMinutes; 
			string seconds = (timerSeconds < 10 ? "0" : string.Empty) + Mathf.FloorToInt(timerSeconds); 
			
			if(_IsMainMenu == false)
			{
				GetComponent<DailyBonusHandler>()._BonusScreenGUIItemsmanager._TimerCount.text = "Next Spin in \n" + hours + ":" + minutes + ":" + seconds;
			}
			else
			{
				GetComponent<MainScreenGUIItemsManager>()._TimerCount.text =  hours + ":" + minutes + ":" + seconds;
			}


		}
	}

	public void activateClaimBonus()
	{
		isBonusActive = true;
		PlayerPrefs.SetInt("ISBonusSpinsActive",1);
		
		if(_IsMainMenu == false)
		{
			GetComponent<DailyBonusHandler>().ActivateSpinsAfterTimer();
		}
		else
		{
			// On the main menu, the remaining-spins count is set to 3 before the free spin is
			// offered.
			PlayerPrefs.SetInt("RemainingSpins",3);
			GetComponent<MainScreenGUIItemsManager>().ActivateFreeSpin();
		}
	}


	public void checkBonusState()
	{


		// The bonus is ready if the saved flag is set or if the elapsed years, months not
		// divisible by 12, or days not divisible by 30 are above zero; for example, 45 days gives
		// 45 % 30 = 15, so the bonus is active.
		isBonusActive = (PlayerPrefs.GetInt("ISBonusSpinsActive") == 1 || 
		                 	ApplicationTimer.getNoOfYearsPassed() > 0 || 
		                 	ApplicationTimer.getNoOfMonthsPassed() % 12 > 0 || 
		                 	ApplicationTimer.getNoOfDaysPassed() % 30 > 0   );
		if(isBonusActive == true)
		{
			// If the flag was already saved, activation is skipped and only the main menu's free
			// spin is shown again.
			if(PlayerPrefs.GetInt("ISBonusSpinsActive") == 0)
				activateClaimBonus();
			if(_IsMainMenu == true)
			{
				GetComponent<MainScreenGUIItemsManager>().ActivateFreeSpin();
			}
			return;
		}
		

		// Elapsed time is reduced to an hour of the day, a minute and a second, and then checked
		// against the minimum wait from hours down to seconds.
		int lProxHours = ApplicationTimer.getNoOfHoursPassed() % 24;
		int lProxMinutes = ApplicationTimer.getNoOfMinutesPassed() % 60;
		int lProxSeconds = ApplicationTimer.getNoOfSecondsPassed() % 60;

		
		if(lProxHours > MinHoursToBonus)
		{
			activateClaimBonus();
		}
		else if(lProxHours == MinHoursToBonus)
		{
			if(lProxMinutes > MinMinutesToBonus)
			{
				activateClaimBonus();
			}
			else if (lProxMinutes == MinMinutesToBonus)
			{
				if(lProxSeconds >=  MinSecondsToBonus)
				{
					activateClaimBonus();
				}
				else
				{
					timerHours = MinHoursToBonus;
					timerMinutes = MinMinutesToBonus;
					timerSeconds = MinSecondsToBonus;

					// A zero-second minimum borrows a minute as 60 seconds before the elapsed time
					// is subtracted; for example, a 2:00:00 minimum becomes 1:59:60.
					if(timerSeconds == 0)
					{
						timerMinutes -= 1;
						
						if(timerMinutes < 0)
						{
							timerHours -= 1;
							
							if(timerHours < 0)
							{
								timerHours = 0;
							}
							
							timerMinutes = 59;
						}
						
						timerSeconds = 60.0f;
					}
					timerSeconds -= lProxSeconds;
					timerMinutes -= lProxMinutes;
					timerHours -= lProxHours;
					
				}
			}
			else
			{
				// Hours match and fewer minutes have passed; the borrowing and subtraction work
				// the same as in the branch above.
				timerHours = MinHoursToBonus;
				timerMinutes = MinMinutesToBonus;
				timerSeconds = MinSecondsToBonus;

				if(timerSeconds == 0)
				{
					timerMinutes -= 1;
					
					if(timerMinutes < 0)
					{
						timerHours -= 1;
						
						if(timerHours < 0)
						{
							timerHours = 0;
						}
						
						timerMinutes = 59;
					}
					
					timerSeconds = 60.0f;
				}
				timerSeconds -= lProxSeconds;
				timerMinutes -= lProxMinutes;
				timerHours -= lProxHours;
				
			}
		}
		else
		{
			// Fewer hours have passed than the minimum, so the remaining time is the minimum less
			// the elapsed time.
			timerHours = MinHoursToBonus;
			timerMinutes = MinMinutesToBonus;
			timerSeconds = MinSecondsToBonus;
			if(timerSeconds == 0)
			{
				timerMinutes -= 1;
				
				if(timerMinutes < 0)
				{
					timerHours -= 1;
					
					if(timerHours < 0)
					{
						timerHours = 0;
					}

					timerMinutes = 59;
				}
				
				timerSeconds = 60.0f;
			}
			timerSeconds -= lProxSeconds;
			timerMinutes -= lProxMinutes;
			timerHours -= lProxHours;
			// More minutes elapsed than the minimum's borrow an hour: 1:10:00 less 0:20:15 is 0:49:45.
			if(timerMinutes < 0)
			{
				timerMinutes += 60;
				timerHours -= 1;
			}
		}
	}

}
