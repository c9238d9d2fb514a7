/*
 * Level-select button. It takes its level number from the digits in its object name, shows either
 * the lock or the earned stars from saved progress, and on a tap loads the level behind the
 * shutter. ManualUpdate relies on Awake having set the number and the Button reference.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelButton : MonoBehaviour
{
    private Button button;
    public GameObject plateStars;
    public GameObject levelText;
    public int stage;
    public GameObject star1;
    public GameObject star2;
    public GameObject star3;
    public GameObject locker;
    private string digits;
    public int numberOfLevel;

    private void Awake()
    {
        // All digits in the name are joined in order, so Level_1_5 gives 15. The name needs at
        // least one digit, or int.Parse receives null and throws. Any inspector value for
        // numberOfLevel is overwritten.
        foreach (char symbol in gameObject.name)
        {
            if (int.TryParse(symbol.ToString(), out numberOfLevel))
            {
                digits += symbol.ToString();
            }
        }

        numberOfLevel = int.Parse(digits);
        levelText.GetComponent<Text>().text = numberOfLevel.ToString();
        button = gameObject.GetComponent<Button>();
    }

    public void BT_StartLevel()
    {
        // Taps are ignored while the current levels menu disallows clicks; Canswipe runs as a
        // coroutine on this button.
        if (((LevelsMenu)MenuManager.instance.GetLevelMenu()).canClickButton)
        {
            StartCoroutine(((LevelsMenu)MenuManager.instance.GetLevelMenu()).Canswipe());
            MenuManager.instance.shutter.Show(t_StartLevel);
            GameManager.instance.SoundClick();

        }
    }

    /// <summary>
    /// Runs once the shutter has covered the screen. GetLevelMenu still resolves from currentStage,
    /// which LoadLevel does not change.
    /// </summary>
    void t_StartLevel()
    {
        GameManager.instance.LoadLevel(numberOfLevel);
        MenuManager.instance.HUDMenu.Hide();
        MenuManager.instance.GetLevelMenu().Hide();
        MenuManager.instance.gameMenu.Show();
    }

    public void ManualUpdate()
    {
        // A stored value of 1 marks a key as set; any other value counts as locked or not earned.
        if ((Progress.LoadLevel(stage, numberOfLevel, "open")) == 1)
        {
            plateStars.SetActive(true);
            levelText.gameObject.SetActive(true);
            locker.SetActive(false);

            if (button != null) 
            {
                button.interactable = true;
            }

            if ((Progress.LoadLevel(stage, numberOfLevel, "star1")) == 1)
            {
                star1.SetActive(true);
            }
            else
            {
                star1.SetActive(false);
            }
            
            if ((Progress.LoadLevel(stage, numberOfLevel, "star2")) == 1)
            {
                star2.SetActive(true);
            }
            else
            {
                star2.SetActive(false);
            }

            if ((Progress.LoadLevel(stage, numberOfLevel, "star3")) == 1)
            {
                star3.SetActive(true);
            }
            else
            {
                star3.SetActive(false);
            }
        }
        else
        {

            // The locked look is applied only when the object has a Button component; without one,
            // the visuals are left as they are.
            if (button != null)
            {
                locker.SetActive(true);
                levelText.gameObject.SetActive(false);
                button.interactable = false;
                plateStars.SetActive(false);
            }
        }
    }
}
