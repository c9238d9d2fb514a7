/*
 * Holds the scene references for one stage card; MenuManager reads its locker and lockerAni to
 * play the locked animation after moving to the next stage.
 */
using UnityEngine;
using UnityEngine.UI;

public class BStage : MonoBehaviour
{
    public GameObject plateHeader;
    public GameObject plateStars;
    public Text Header;
    public Text countOfStars;
    public GameObject iconOfStage;
    public GameObject disableIconOfStage;
    public GameObject locker;
    public GameObject lockerAni;
    public GameObject comingSoon;
    public GameObject comics;
    public GameObject buttonShop;
}
