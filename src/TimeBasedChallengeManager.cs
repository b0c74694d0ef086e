using UnityEngine;

    #region ENUMS
    public enum GAMEMODE
    {
        LEVELBASED,
        TIMEBASED
    }

    /// <summary>
    /// NOTHING is 0, so an unset field means no power-up.
    /// </summary>
    public enum POWERUPTYPE
    {
        NOTHING,
        BOMB,
        SPLITTER
    }
    #endregion

/// <summary>
/// The time mode. The HUD screen hands it its time, balls and score texts and its progress bar.
/// </summary>
public class TimeBasedChallengeManager : MonoBehaviour
{
	public GUIText _timeText;
	public GUIText _BallsCountText;
	public GUIText _ScoreText;
	public ProgrssbarScript _ProgressBarScript;

	/// <summary>
	/// Seconds a time-mode game starts with.
	/// </summary>
	public float TotalTimeAvailable;

	/// <summary>
	/// Seconds added by the four buy-more-time packs of the game-over screen.
	/// </summary>
	public float[] TimeTobeAddedValues;

	/// <summary>
	/// Balls the bat has hit in this timed game.
	/// </summary>
	public int _BallsHit;

	private float mfTimeLeft;

	/// <summary>
	/// The game has this many seconds left to play.
	/// </summary>
	public void SetTimeLeft(float seconds)
	{
		mfTimeLeft = seconds;
	}

	/// <summary>
	/// One step of timed play: the time left goes down by the step, the HUD shows it in whole
	/// seconds with the balls hit and the score, and the bar the fraction of TotalTimeAvailable
	/// left. When no time is left the game ends and the time game-over screen opens.
	/// </summary>
	public void CountTime()
	{
		GameManager lGame = GameManager.instance;
		mfTimeLeft = Mathf.Max(0f, mfTimeLeft - Time.deltaTime);
		_timeText.text = "" + Mathf.CeilToInt(mfTimeLeft);
		_BallsCountText.text = "" + _BallsHit;
		_ScoreText.text = "" + lGame.scoreStatus;
		_ProgressBarScript.SetProgress(mfTimeLeft / TotalTimeAvailable);
		if(mfTimeLeft <= 0f)
		{
			lGame.UpdaatingGameStates(eGameStates.GameTimeOver);
			lGame._sGUIHandler._MainScreenManager.LoadScreen("TimeModeGameOverScreen");
		}
	}
}
