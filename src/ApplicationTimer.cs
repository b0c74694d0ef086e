using UnityEngine;

/// <summary>
/// Time passed since a moment saved in PlayerPrefs ("SavedTimer", in ticks). Each getter counts the
/// whole elapsed time in its own unit: 1 day and 2 hours give 1 day, 26 hours, 1560 minutes.
/// "Now" is the clock of the device at the first call, plus the engine's Time.realtimeSinceStartup
/// since then, so the time goes on across restarts and follows the game's clock within a run.
/// </summary>
public static class ApplicationTimer
{
	private const string SAVED_TIMER_KEY = "SavedTimer";

	private static bool sIsAnchored;
	private static System.DateTime sAnchorTime;
	private static float sAnchorClock;

	/// <summary>
	/// Saves now as the moment the counts start from.
	/// </summary>
	public static void resetSavedTimer()
	{
		PlayerPrefs.SetString(SAVED_TIMER_KEY, Now().Ticks.ToString());
	}

	public static int getNoOfYearsPassed()
	{
		return getNoOfMonthsPassed() / 12;
	}

	/// <summary>
	/// Whole calendar months: from the 31st of January to the 30th of March is 1 month.
	/// </summary>
	public static int getNoOfMonthsPassed()
	{
		System.DateTime saved = SavedTime();
		System.DateTime now = Now();
		int months = (now.Year - saved.Year) * 12 + now.Month - saved.Month;
		if(months > 0 && saved.AddMonths(months) > now)
		{
			months -= 1;
		}
		if(months < 0)
		{
			return 0;
		}
		return months;
	}

	public static int getNoOfDaysPassed()
	{
		return (int)Elapsed().TotalDays;
	}

	public static int getNoOfHoursPassed()
	{
		return (int)Elapsed().TotalHours;
	}

	public static int getNoOfMinutesPassed()
	{
		return (int)Elapsed().TotalMinutes;
	}

	public static int getNoOfSecondsPassed()
	{
		return (int)Elapsed().TotalSeconds;
	}

	/// <summary>
	/// The time since the saved moment; zero if it lies in the future.
	/// </summary>
	private static System.TimeSpan Elapsed()
	{
		System.TimeSpan elapsed = Now() - SavedTime();
		if(elapsed < System.TimeSpan.Zero)
		{
			return System.TimeSpan.Zero;
		}
		return elapsed;
	}

	/// <summary>
	/// The saved moment. With none saved it saves now first.
	/// </summary>
	private static System.DateTime SavedTime()
	{
		if(PlayerPrefs.GetString(SAVED_TIMER_KEY) == string.Empty)
		{
			resetSavedTimer();
		}
		return new System.DateTime(long.Parse(PlayerPrefs.GetString(SAVED_TIMER_KEY)));
	}

	/// <summary>
	/// The device clock at the first call plus the engine clock since then. If the engine clock
	/// starts again from zero, the device clock is read again.
	/// </summary>
	private static System.DateTime Now()
	{
		float clock = Time.realtimeSinceStartup;
		if(!sIsAnchored || clock < sAnchorClock)
		{
			sAnchorTime = System.DateTime.Now;
			sAnchorClock = clock;
			sIsAnchored = true;
		}
		return sAnchorTime.AddSeconds(clock - sAnchorClock);
	}
}
