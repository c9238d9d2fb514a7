/*
 * Full-screen fade used between menus. Show fades the CanvasGroup from 0 to 1 and then runs the
 * callback, where callers swap menus. Hide fades back to 0 and deactivates the object.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using SimpleTween;

public class Shutter : MonoBehaviour {

	CanvasGroup screenFade;
	[Range(0,5)]
	public float timeToHide = 0.5f;
	[Range(0,5)]
	public float timeToShow = 0.5f;
	[Space(5)]
	public bool startStateIsHidden;

	public GameObject textField;
	public GameObject logo;
	public bool isShowLogo;
	public Image bg;
	public GameObject loading;



	void Awake(){
		screenFade = gameObject.GetComponent<CanvasGroup> ();
		// startStateIsHidden picks whether the screen starts clear or covered.
		if (startStateIsHidden) {
			screenFade.alpha = 0;
		}else{
			screenFade.alpha = 1;
		}
	}

	public void Show(Callback onCompletedCB,float delay = 0)
	{
		if (logo != null) {
			if(isShowLogo){
				logo.SetActive(true);
				textField.SetActive(true);
				logo.GetComponent<Text>().text = "Loading";
				bg.color = Color.white;
			}else{
				logo.SetActive(false);
				textField.SetActive(false);
				bg.color = Color.black;
			}
		}
		screenFade.gameObject.SetActive(true);
		// The alpha is reset to 0 so every Show fades in fully, even from a partially faded state.
		screenFade.alpha = 0;
		SimpleTweener.AddTween(()=>screenFade.alpha, x => screenFade.alpha = x, 1, timeToShow)
			.OnCompleted(onCompletedCB)
				.Delay(delay);
	}

	/// <summary>
	/// beforeComplete runs at once, before any fading.
	/// </summary>
	public void Hide(float delay = 0, Callback beforeComplete = null, float delayBeforeStart = 0){
		if (beforeComplete != null)
			beforeComplete ();
		if (delay > 0) {
			// The coroutine waits in real time, so the fade still happens while Time.timeScale is
			// 0.
			StartCoroutine (ShutterCoroutine (delay, timeToHide));
		} else {
			// Hide does nothing visible if the shutter is already inactive.
			if (screenFade.gameObject.activeSelf) {
				SimpleTweener.AddTween (() => screenFade.alpha, x => screenFade.alpha = x, 0, timeToHide).OnCompleted (delegate {
					screenFade.gameObject.SetActive (false);
				}).Delay (delayBeforeStart);
			}
		}
	}

	IEnumerator ShutterCoroutine(float delay, float time){
		yield return new WaitForSecondsRealtime (delay);
		if (screenFade.gameObject.activeSelf) {
		SimpleTweener.AddTween(()=>screenFade.alpha, x => screenFade.alpha = x, 0, time).OnCompleted(delegate {
				screenFade.gameObject.SetActive(false);
		}) ;
	}
	}
}
