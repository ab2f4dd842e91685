/*
 * Wraps an AudioSource that survives scene loads. Playback is skipped unless the saved "Sound"
 * setting is 0, which is also its value when it was never set.
 */
using UnityEngine;

public class Sound : MonoBehaviour
{
    AudioSource audioSource;

	private void Awake()
	{
		Object.DontDestroyOnLoad(this);
	}

	// Use this for initialization
	void Start ()
	{
		audioSource = GetComponent<AudioSource>();
	}

	public void Play()
	{
		if (PlayerPrefs.GetInt("Sound") == 0)
			audioSource.Play();		
	}

	public void PlayAtVolume(float volume)
	{
		if (PlayerPrefs.GetInt("Sound") == 0)
		{
			audioSource.volume = volume;
			audioSource.Play();
		}
	}

	/// <summary>
	/// Stop does not check the setting.
	/// </summary>
	public void Stop()
	{
		audioSource.Stop();
	}
}
