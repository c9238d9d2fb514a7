/*
 * Central menu registry. On wake it records every active Menu by object name and deactivates them
 * all, after which menus are shown through the public fields. It maps the current stage to its
 * levels menu. It also scripts the move to the next stage: show the levels menu, go back, step
 * right, then play the locker animation if that stage is still locked.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour
{

    public static MenuManager instance;
    public GameObject canvas;
    
    public Shutter shutter;
    public Menu mainMenu;
    public Menu settingsMenu;
    public Menu creditsMenu;
    public Menu winMenu;
    public Menu stageMenu;
    public Menu levels1Menu;
    public Menu levels2Menu;

    public Menu levels3Menu;
    public Menu levels4Menu;
    public Menu levels5Menu;
    
    public Menu storeMenu;
    public Menu informMenu;

    public Menu skipMenu;
    
    public Menu HUDMenu;
    public Menu gameMenu;
    public Menu pauseMenu;
    
    public Menu rateMenu;
    public Menu feedbackMenu;
    public Menu notificationMenu;
    public Menu askMenu;
    
    public Menu quitMenu;
    public Menu unblockTaleMenu;

    public Menu processingMenu;
    
    Dictionary<string, Menu> screens = new Dictionary<string, Menu>();
    /// <summary>
    /// Throws KeyNotFoundException for a name that was not registered in Awake.
    /// </summary>
    public Menu GetScreen(string name) { return screens[name]; }

    void Awake()
    {
        instance = this;

        shutter.gameObject.SetActive(true);

        // FindObjectsOfType returns only active objects, so a menu must start active to be
        // registered. When two menus share a name, the last one found wins.
        foreach (Menu scr in FindObjectsOfType<Menu>())
        {
            screens[scr.name] = scr;

            scr.gameObject.SetActive(false);
        }
    }

    public void GoToNextStage()
    {
     StartCoroutine(c_GoToNextStage());   
    }

    IEnumerator c_GoToNextStage()
    {
        GetLevelMenu().Show();
        // The stage is captured before the waits and later indexes the stage list directly.
        int currStage = GameManager.instance.currentStage;
        
        
        // These waits use scaled time, so the sequence stalls while Time.timeScale is 0.
        yield return new WaitForSeconds(1);
        
        ((LevelsMenu)GetLevelMenu()).BT_Back();
        
        yield return new WaitForSeconds(1);
        
        ((StageMenu)stageMenu).BT_Right();

        yield return new WaitForSeconds(0.5f);
        
        // The locker animation and sound play only if that stage card still shows its locker after
        // the step right.
        if (((StageMenu) stageMenu).stages[currStage].GetComponent<BStage>().locker.activeSelf == true) 
        {
            ((StageMenu) stageMenu).stages[currStage].GetComponent<BStage>().lockerAni.GetComponent<Animator>().SetInteger("state", 1);
            SoundManager.PlaySfx("sound_locked");
        }

    }

    public Menu GetLevelMenu()
    {
        
        // Any stage outside 1 to 5 falls back to levels1Menu.
        Menu screenMenu = levels1Menu;

        if (GameManager.instance.currentStage == 1)
        {
            screenMenu = levels1Menu;
        }

        if (GameManager.instance.currentStage == 2)
        {
            screenMenu = levels2Menu;
        }

        if (GameManager.instance.currentStage == 3)
        {
            screenMenu = levels3Menu;
        }

        if (GameManager.instance.currentStage == 4)
        {
            screenMenu = levels4Menu;
        }

        if (GameManager.instance.currentStage == 5)
        {
            screenMenu = levels5Menu;
        }
        
        
        return screenMenu;
        
        

    } 

    public void ShowMainMenu()
    {
       mainMenu.Show();
    }


}
