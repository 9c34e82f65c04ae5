/*
 * Scene-persistent seconds counter. The first instance becomes the static timer and starts a
 * coroutine that adds one after each one-second wait. Retset sets the count back to zero.
 */
using UnityEngine;
using System.Collections;

public class Timer : MonoBehaviour {

	public static Timer timer = null;
	private static long seconds ;

	public void Awake()
	{
		if (timer == null) {
			DontDestroyOnLoad (gameObject);
			timer = this;
			StartCoroutine ( "StartTimer");
		} else if (timer != this) {
			Destroy (gameObject);
		}
	}

	public long GetTime()
	{	
		return seconds;
	}

	public void Retset()
	{
		seconds = 0;
	}
	public System.Collections.IEnumerator StartTimer()
	{
		while (true) {			
			seconds++;
			yield return new WaitForSeconds (1f);
		}
	}

}
