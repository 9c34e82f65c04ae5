using UnityEngine;

public class MusicController : MonoBehaviour
{
	public static MusicController Music;
	public AudioClip[] MusicClips;
	public AudioSource audiosource;

	/// <summary>
	/// Keeps a single instance across scenes; duplicates created by later scene loads destroy
	/// themselves.
	/// </summary>
	void Awake()
	{
		if (Music == null) {
			DontDestroyOnLoad (gameObject);
			Music = this;
		} else if (Music != this) {
			Destroy (gameObject);
		}
	}

	/// <summary>
	/// On/off only toggles mute, so the music keeps playing silently.
	/// </summary>
	public bool MusicIsOn()
	{
		return audiosource.mute == false;
	}
	public void MusicON()
	{
		audiosource.mute = false;
	}
	public void MusicOFF()
	{
		audiosource.mute = true;
	}

	/// <summary>
	/// Starts the in-game music in a loop; it does not restart while that music already plays.
	/// </summary>
	public void BG_Game_play()
	{
		if (audiosource.isPlaying && audiosource.clip == MusicClips[0]) {
			return;
		}
		audiosource.clip = MusicClips[0];
		audiosource.loop = true;
		audiosource.Play();
	}
}
