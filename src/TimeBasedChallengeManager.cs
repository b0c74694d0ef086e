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
}
