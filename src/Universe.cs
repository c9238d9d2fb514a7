/*
 * Per-level controller whose public flags are read and set by animals, items and timers through
 * the static instance. Awake keeps the first instance and adjusts the camera and menus depending
 * on whether a GameManager exists. Without one, taps are allowed at once and R restarts the scene.
 * The countdown starts on the first tap and ticks once per second. Update turns isWin or isLose
 * into a single outcome guarded by stateDone: a win fills the win menu's stars, and a loss
 * restarts the level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class Universe : MonoBehaviour {
	public static Universe instance = null;
    public int currTimer = 1;

    public bool isWildWest;
    public bool isWin = false;
    public bool isLose = false;
    public Camera mainCamera;

    public bool firstTap = false;
    public bool canTap = false;
    public bool itemCollected = false;
    public bool preWin = false;
    public int tutorialQue = 0;
    public bool stateDone = false;

	void Awake () {
		if (instance == null) {
			instance = this;
		} else if (instance != this) {
			Destroy (gameObject);
		}
        if (GameManager.instance != null) {
            // Depth-only clearing keeps the colour already drawn by earlier cameras.
            mainCamera.clearFlags = CameraClearFlags.Depth;
            // The camera is zoomed out by tabletCoefCamera on top of the scene's size.
            mainCamera.orthographicSize += GameManager.instance.tabletCoefCamera;
        } else {
            mainCamera.clearFlags = CameraClearFlags.Color;
        }
        if (MenuManager.instance != null) {
            MenuManager.instance.pauseMenu.Hide();
            MenuManager.instance.winMenu.Hide();
            MenuManager.instance.gameMenu.Show();
            (MenuManager.instance.gameMenu as GameMenu).item.SetActive(false);
            (MenuManager.instance.gameMenu as GameMenu).timer.SetActive(false);
            (MenuManager.instance.gameMenu as GameMenu).itemCollected.SetActive(false);
        } else {
            canTap = true;
        }
    }

    void Start () {
        if (GameManager.instance != null) {
            GameManager.instance.SetActiveScene();
            MenuManager.instance.shutter.Hide(0f, null, 0f);
            canTap = true;
            // Normal time scale is restored here, because TimerTick's WaitForSeconds and the
            // physics depend on it.
            Time.timeScale = 1f;

            (MenuManager.instance.rateMenu as RateMenu).ShowAuto();
        }
        if (AdsManager.instance != null) {
            AdsManager.instance.CacheInterstitial();
        }
    }

    void Restart () {
        SoundManager.instance.ClearSounds();
        string sceneName = SceneManager.GetActiveScene().name;
        SceneManager.UnloadSceneAsync(sceneName);
        SceneManager.LoadScene(sceneName);
    }

    public void StartTimer () {
        if (GameManager.instance != null) {
            // With a GameManager, the countdown runs only if a LevelTimer has turned on the game
            // menu timer.
            if ((MenuManager.instance.gameMenu as GameMenu).timer.activeSelf) {
                StartCoroutine(TimerTick());
            }
        } else {
            StartCoroutine(TimerTick());
        }
    }

    /// <summary>
    /// Each tick schedules the next one until zero. Starting at 3, it reaches 0 after about 3
    /// seconds and stops, so currTimer never goes below 0.
    /// </summary>
    IEnumerator TimerTick () {
        yield return new WaitForSeconds(1f);
        if (currTimer > 0) {
            currTimer--;
            if (GameManager.instance != null) {
                (MenuManager.instance.gameMenu as GameMenu).timerText.text = instance.currTimer.ToString();
            }
            StartCoroutine(TimerTick());
        }
    }

    void Update () {
        if (GameManager.instance == null) {
            if (Input.GetKeyDown(KeyCode.R)) {
                Restart();
            }
        }
        if (stateDone == false) {
            if (GameManager.instance != null && itemCollected == true) {
                (MenuManager.instance.gameMenu as GameMenu).itemCollected.SetActive(true);
            }
            if (isWin == true) {
                if (GameManager.instance != null) {
                    // Star 1 is always given on a win. Star 2 needs the item. Star 3 needs a
                    // visible timer with time left, so winning with currTimer at 2 earns it and
                    // winning at 0 does not.
                    instance.canTap = false;
                    (MenuManager.instance.winMenu as WinMenu).star1.SetActive(true);
                    if (itemCollected) {
                        (MenuManager.instance.winMenu as WinMenu).star2.SetActive(true);
                    } else {
                        (MenuManager.instance.winMenu as WinMenu).star2.SetActive(false);
                    }
                    if ((MenuManager.instance.gameMenu as GameMenu).timer.activeSelf) {
                        if (currTimer > 0) {
                            (MenuManager.instance.winMenu as WinMenu).star3.SetActive(true);
                        } else {
                            (MenuManager.instance.winMenu as WinMenu).star3.SetActive(false);
                        }
                    } else {
                        (MenuManager.instance.winMenu as WinMenu).star3.SetActive(false);
                    }
                    MenuManager.instance.winMenu.Show();
                    MenuManager.instance.gameMenu.Hide();
                }
                // A win is checked before a loss, so a win wins if both flags are set in the same
                // frame. stateDone makes this run once.
                stateDone = true;
            } else if (isLose == true) {
                stateDone = true;
                if (GameManager.instance != null) {
                    GameManager.instance.RestartLevel();
                } else {
                    Restart();
                }
            }
        }
    }
}
