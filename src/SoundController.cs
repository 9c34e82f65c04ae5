/*
 * Scene-persistent sound player. The first instance to wake becomes the static Sound and survives
 * scene loads, and any later instance destroys its GameObject. Each method plays one clip from
 * SoundClips by a fixed index through PlayOneShot. Muting toggles the single shared AudioSource,
 * so it affects every clip.
 */
using UnityEngine;

public class SoundController : MonoBehaviour
{
	
	public static SoundController Sound;
	public AudioClip[] SoundClips;
	public AudioSource audiosource;

	void Awake()
	{
		if (Sound == null) {
			DontDestroyOnLoad (gameObject);
			Sound = this;
		} else if (Sound != this) {
			Destroy (gameObject);
		}
	}

	public bool SoundIsOn()
	{
		return audiosource.mute == false;
	}
	public void SoundON()
	{
		audiosource.mute = false;
	}
	public void SoundOFF()
	{
		audiosource.mute = true;
	}
	public void Click()
	{  
		audiosource.PlayOneShot(SoundClips[0]);
	}

    public void ClickComfirm() {
        audiosource.PlayOneShot(SoundClips[1]);
    }
    public void ClickReturn() {
        audiosource.PlayOneShot(SoundClips[2]);
    }
	public void Play()
	{
		audiosource.PlayOneShot (SoundClips [11]);
	}

	public void AnswerIn(){
		audiosource.PlayOneShot (SoundClips [1]);
	}

	public void AnswerWrong()
	{
        audiosource.PlayOneShot(SoundClips[8]);
	}
    public void AnswerSameWrong()
    {
        audiosource.PlayOneShot(SoundClips[7]);
    }

	public void Share()
	{
        audiosource.PlayOneShot(SoundClips[10]);
	}

	public void WinPopUp()
	{
		audiosource.PlayOneShot (SoundClips [9]);
	}

	public void PickLetter()
	{
		audiosource.PlayOneShot (SoundClips[2]);
	}

	public void Win()
	{
		audiosource.PlayOneShot (SoundClips [4]);
	}

	public void BonusWordFound()
	{
		audiosource.PlayOneShot (SoundClips [6]);
	}

	public void GetCoins()
	{
		audiosource.PlayOneShot (SoundClips [5]);
	}



	/// <summary>
	/// Only indexes 1 to 7 play, mapping to clips 12 to 18; for example, index 3 plays clip 14.
	/// Other values are ignored. SoundClips needs at least 19 entries for this method.
	/// </summary>
	public void PianoMusic(int index)
	{
        if (index > 0 && index <= 7) {
            audiosource.PlayOneShot(SoundClips[11 + index]);
        }
    }
}
