/*
 * Sets the attached Slider's starting value to the volume of the AudioSource on a scene object
 * found by name. It only reads the volume once and never writes slider changes back.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioSourceSlider : MonoBehaviour
{
	public string audioSourceHolderName;

    void Start()
    {
	    if (string.IsNullOrEmpty(audioSourceHolderName))
	    {
		    return;
	    }

        var holder = GameObject.Find(audioSourceHolderName);

        if (holder != null)
        {
            var slider = GetComponent<Slider>();

            if (slider != null)
            {
                var audioSource = holder.GetComponent<AudioSource>();
                slider.value = audioSource.volume;
            }
        }
        else
        {
            Debug.Log("AudioSources holder is not found");
        }
    }
    
}
