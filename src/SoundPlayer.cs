using UnityEngine;

/// <summary>
/// One channel of SoundManager around an AudioSource. A muted player plays nothing and stays muted
/// until SetMute(false); a looping clip set while muted starts when the player is unmuted.
/// </summary>
public class SoundPlayer
{
	private AudioSource mSource;
	private bool mIsMuted;

	public SoundPlayer(AudioSource source)
	{
		mSource = source;
	}

	public void SetMute(bool mute)
	{
		bool wasMuted = mIsMuted;
		mIsMuted = mute;
		mSource.mute = mute;
		if(mute)
		{
			mSource.Stop();
		}
		else if(wasMuted && mSource.loop && mSource.clip != null)
		{
			mSource.Play();
		}
	}

	/// <summary>
	/// Sets the clip and plays it, once or looping, unless the player is muted.
	/// </summary>
	public void Play(AudioClip clip, bool loop)
	{
		mSource.clip = clip;
		mSource.loop = loop;
		if(!mIsMuted)
		{
			mSource.Play();
		}
	}
}
