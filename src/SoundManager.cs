using UnityEngine;

/// <summary>
/// Plays the game's music and sound effects by clip name. The clips are listed in _Clips on the
/// SoundManager object; a name not in the list plays nothing.
/// </summary>
public class SoundManager : MonoBehaviour
{
	private static SoundManager sInstance;

	public AudioClip[] _Clips;

	[HideInInspector]
	public SoundPlayer mBGMusicPlayer;
	[HideInInspector]
	public SoundPlayer mSoundFXPlayer;

	/// <summary>
	/// The SoundManager of the loaded scene.
	/// </summary>
	public static SoundManager Instance
	{
		get
		{
			return sInstance;
		}
	}

	void Awake()
	{
		sInstance = this;
		mBGMusicPlayer = new SoundPlayer(gameObject.AddComponent<AudioSource>());
		mSoundFXPlayer = new SoundPlayer(gameObject.AddComponent<AudioSource>());
	}

	/// <summary>
	/// Loops the named clip on the music player.
	/// </summary>
	public void PlayBGMusic(string clipName)
	{
		AudioClip clip = FindClip(clipName);
		if(clip != null)
		{
			mBGMusicPlayer.Play(clip, true);
		}
	}

	/// <summary>
	/// Plays the named clip once on the effects player.
	/// </summary>
	public void PlaySFX(string clipName)
	{
		AudioClip clip = FindClip(clipName);
		if(clip != null)
		{
			mSoundFXPlayer.Play(clip, false);
		}
	}

	private AudioClip FindClip(string clipName)
	{
		for(int i = 0; i < _Clips.Length; i++)
		{
			if(_Clips[i].name == clipName)
			{
				return _Clips[i];
			}
		}
		return null;
	}
}
