/*
 * Persistent game controller. On startup it sets up progress, screen resolution and canvas width,
 * waits behind the logo shutter for the cross-promo to settle, then starts menu music and the main
 * menu. Levels are additive scenes named from currentStage and currentLevel. Restarting and
 * advancing unload the current scene, poll until the unload finishes, then load the target scene
 * as the shutter lifts. A restart counter, reset on advancing or exiting, decides when the skip
 * button appears, and Escape opens the quit menu.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;


public class GameManager : MonoBehaviour
{
    //--------Project Settings----------//
    [HideInInspector]
    public int currentLevel;
    [HideInInspector]
    public int currentStage;
    public static GameManager instance;
    
    [Header("Project Settings")]
    [Space(10, order = 0)] public bool enableAnalytics;
    public bool debugMode;
    /// <summary>
    /// True once the restart count reaches countOfRestrtsBeforeSkip; with a threshold of 3, the
    /// third restart in a row makes it true. Assignments are ignored.
    /// </summary>
    public bool shouldShowSkipLevel
    {
        get {
            if (countOfRestarts >= countOfRestrtsBeforeSkip)
            { return true; }
            else { return false; }
        }
        set { }
    }
    
    
    [Space(10, order = 0)]
    public int countOfRestrtsBeforeSkip;
    //--------Global Settings----------//
    [Space(10, order = 0)]
    public List<int> starsForOpenStage = new List<int>();
    [Space(10, order = 0)]
    [Space(10, order = 0)]
    private Scene activeScene;
    [HideInInspector]
    public float tabletCoefWidth = 800;
    [HideInInspector]
    public float tabletCoefCamera = 0;
    [HideInInspector]
    public float scaleOfScreen = 1;
    
    public CanvasScaler mainCanvas;

    public GameObject crossPromo;
    bool inLevel;
    int countOfRestarts = 0;
    
    void Awake()
    {
        // The cross-promo is activated and initialised first, because CheckIsLoaded, started from
        // Start, polls its loaded state.
        crossPromo.SetActive(true);
        crossPromo.GetComponent<CrossPromoManager>().Init();
        
        instance = this;
        
        Progress.Init();
        
        SetQuality();
        
        DetectDevice();
        
        // Keeps this controller alive across scene loads, so its state holds while level scenes
        // come and go.
        DontDestroyOnLoad(this.gameObject);
    }
    
    void DetectDevice()
    {
        // Example: 1920x1080 gives 1.78, which is at or above 1.55, so tabletCoefCamera becomes
        // -1. 1024x768 gives 1.33 and keeps the defaults of 800 and 0.
        float ratio = (float)Screen.width/Screen.height;

        if (ratio >= 1.55f)
        {
            tabletCoefCamera = -1;
            tabletCoefWidth = 800;
        }

        // Only the reference width changes; the height stays as set on the canvas.
        mainCanvas.referenceResolution = new Vector2(tabletCoefWidth, mainCanvas.referenceResolution.y); 
    }
    
    void SetQuality()
    {

        // With scaleOfScreen at its default of 1, this requests the display's native size in full
        // screen.
        Screen.SetResolution((int)(Display.main.systemWidth * scaleOfScreen), (int)(Display.main.systemHeight * scaleOfScreen),
            true);
        Application.targetFrameRate = 60;
    }

    public void Start()
    {
        StartCoroutine(CheckIsLoaded());
    }


    IEnumerator CheckIsLoaded()
    {
        
        MenuManager.instance.shutter.isShowLogo = true;
        MenuManager.instance.shutter.Show(DoShutter);

        currentStage = 1;
        
        bool shouldShowCrossPromo = false;
        
        // Polls up to 11 times with one real-time second between polls. A loaded value of 2 ends
        // the wait and marks the promo for showing, 3 ends the wait without showing it, and any
        // other value waits. Setting i to 10 makes the loop exit after its increment.
        for (int i = 0; i <= 10; i++)
        {
            if (crossPromo.GetComponent<CrossPromoManager>().loaded == 2)
            {
                i = 10;
                shouldShowCrossPromo = true;
            }
            else if(crossPromo.GetComponent<CrossPromoManager>().loaded == 3)
            {
                i = 10;
            }
            else
            {
                yield return new WaitForSecondsRealtime(1);
            }
            
            
        }
        
        SoundManager.instance.PlayMusic("musicMenu");
        
        
        if(shouldShowCrossPromo) { crossPromo.GetComponent<CrossPromoManager>().Show(); }
        
        MenuManager.instance.ShowMainMenu();

        // The shutter lifts only after the main menu is shown, and the logo flag is cleared so
        // later shutter uses run without it.
        MenuManager.instance.shutter.Hide();
        MenuManager.instance.shutter.isShowLogo = false;
    }

    void Update()
    {
        // Escape opens the quit menu unless it is already on scene, so repeated presses do nothing
        // more.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (MenuManager.instance.quitMenu.onScene == false)
            {
                MenuManager.instance.quitMenu.Show();
            }
        }
    }

    void DoShutter()
    {
    }

    public void LoadLevel(int level)
    {
        currentLevel = level;
        inLevel = true;
        t_Load();
    }


    public void RestartLevel()
    {
        // The shutter covers the screen first and then calls t_RestartLevel.
        MenuManager.instance.shutter.Show(t_RestartLevel, 0);
    }

    public void NextLevel()
    {
        MenuManager.instance.shutter.Show(t_NextLevel, 0);
    }

    public void ExitLevel()
    {
        t_ExitLevel();
        
    }

    void t_RestartLevel()
    {
        // This count feeds shouldShowSkipLevel, which is read when the game menu is shown.
        countOfRestarts += 1;

        SoundManager.instance.ClearSounds();

        // Scene name example: stage 1, level 3 gives Level_1_3.
        AsyncOperation ao = SceneManager.UnloadSceneAsync("Level_" + currentStage + "_" + currentLevel);
        
        StartCoroutine(CheckIfUnloaded(ao));
        
    }

    IEnumerator CheckIfUnloaded(AsyncOperation ao)
    {
        // Checks every 0.1 real-time seconds and starts a fresh coroutine while the unload is
        // still running. Once it is done, the shutter lifts and t_Load runs as its callback.
        yield return new WaitForSecondsRealtime(0.1f);
        
        if (ao.isDone)
        {
            MenuManager.instance.shutter.Hide(0.03f, t_Load);
        }
        else { StartCoroutine(CheckIfUnloaded(ao)); }
    }

    void t_Load()
    {

        // Loaded additively, so the persistent managers and menus stay in place.
        SceneManager.LoadScene("Level_" + currentStage + "_" + currentLevel, LoadSceneMode.Additive);
        // The handle is found by name; SetActiveScene applies it only once the scene reports
        // loaded.
        instance.activeScene = SceneManager.GetSceneByName("Level_" + currentStage + "_" + currentLevel);
        
    }
    
    void t_NextLevel()
    {
        countOfRestarts = 0;

        SoundManager.instance.ClearSounds();
        
        // The unload uses the old level's name. currentLevel is raised after that and before
        // CheckIfUnloaded reaches t_Load, so the following level is loaded: Level_1_3 unloads and
        // Level_1_4 loads.
        AsyncOperation ao = SceneManager.UnloadSceneAsync("Level_" + currentStage + "_" + currentLevel);
        
        StartCoroutine(CheckIfUnloaded(ao));

        currentLevel += 1;

    }

    void t_ExitLevel()
    {
        SoundManager.instance.ClearSounds();

        // Unloads only when a level was loaded through LoadLevel, so exiting from the menus does
        // not try to unload a scene that is not loaded.
        if (inLevel == true)
        {
            countOfRestarts = 0;
            inLevel = false;
            SceneManager.UnloadSceneAsync("Level_" + currentStage + "_" + currentLevel);
        }
    }

    public void DeductEnergy()
    {
        
    }

    public void SetActiveScene()
    {
        if (activeScene.isLoaded == true)
        {
            SceneManager.SetActiveScene(activeScene);
        }
    }

    public void SoundClick()
    {
        // Random.Range with ints excludes the upper bound, so this picks Button1 or Button2.
        SoundManager.PlaySfx("Button" + UnityEngine.Random.Range(1, 3), 0.3f, "sound");
    }

}
