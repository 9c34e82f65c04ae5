/*
 * Static Show and Hide drive the Animator of the first BlackArea to wake, so other code can
 * trigger the overlay without holding a reference.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class BlackArea : MonoBehaviour {
	
	private static Animator blackAreaAnimator;

	void Awake() {
		if(blackAreaAnimator == null) {
			blackAreaAnimator = GetComponent<Animator>();
		}
	}

	void OnEnable() {
		Hide();
	}

	public static void Show() {
		if(blackAreaAnimator == null) {
			return;
		}
		blackAreaAnimator.SetTrigger("Running");
	}

	public static void Hide() {
		if(blackAreaAnimator != null) {
			blackAreaAnimator.SetBool("Running", false);
		}
	}
}
