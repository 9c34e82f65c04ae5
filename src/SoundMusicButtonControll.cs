/*
 * Holds the sound and music button images and exposes two click handlers; Start calls
 * SetButtonState once.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundMusicButtonControll : MonoBehaviour {

	public Image Sound;
	public Image Music;

	// Use this for initialization
	void Start () {
		SetButtonState ();
	}
	
	private void SetButtonState () {
	
	}

	public void BMusic()
	{

	}
   
	public void BSound()
	{

	}
}
