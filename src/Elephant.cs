/*
 * Plays the sleeping elephant. It snores from Start. The first collision with an Animals-tagged
 * object stops the snore, plays the waking sound, pushes it away from that animal with a torque
 * and sets animator state 3. Update watches its tilt, and once it leans past the threshold either
 * way Awakened runs once: it reports an achievement matching the touching animal's name, plays the
 * cry, sets state 4 and marks the level won in Universe.
 */
using UnityEngine;

public class Elephant : MonoBehaviour {
    private Animator ani;
    private GameObject otherAnimal;
    public bool preAwakened = false;
    private bool awakened = false;

    private void Awake () {
        ani = gameObject.GetComponent<Animator>();
    }
	
    private void Start () {
        SoundManager.PlaySfx("sound_snoring", 1f, "snoring", true);
    }
	
    void OnCollisionEnter2D (Collision2D coll) {
        if (coll.gameObject.tag == "Animals" && preAwakened == false) {
            otherAnimal = coll.gameObject;
            PreAwakened();
        }
    }

    void PreAwakened () {
        preAwakened = true;
        SoundManager.StopSfx("snoring");
        SoundManager.PlaySfx("sound_elephant_awakened", 1f, "sound", false);
        // A positive distance means the other animal is to the right, which gives a +1000 torque,
        // counterclockwise in Unity 2D. An exact tie gives no push.
        float distance = otherAnimal.transform.position.x - gameObject.transform.position.x;
        if (distance > 0f) {
            gameObject.GetComponent<Rigidbody2D>().AddTorque(1000f);
        } else if (distance < 0f) {
            gameObject.GetComponent<Rigidbody2D>().AddTorque(-1000f);
        }
        ani.SetInteger("state", 3);
    }

    void Awakened () {
        if (GameManager.instance != null) {
            if (otherAnimal.name.Contains("Pig")) {
                SocialManager.instance.ReportAchievemnt("YOUR_ACHIEVEMENT_ID_PIG");
            } else if (otherAnimal.name.Contains("Owl")) {
                SocialManager.instance.ReportAchievemnt("YOUR_ACHIEVEMENT_ID_OWL");
            } else if (otherAnimal.name.Contains("Zebra")) {
                SocialManager.instance.ReportAchievemnt("YOUR_ACHIEVEMENT_ID_ZEBRA");
            } else if (otherAnimal.name.Contains("Cow")) {
                SocialManager.instance.ReportAchievemnt("YOUR_ACHIEVEMENT_ID_COW");
            } else if (otherAnimal.name.Contains("Giraffe")) {
                SocialManager.instance.ReportAchievemnt("YOUR_ACHIEVEMENT_ID_GIRAFFE");
            } else if (otherAnimal.name.Contains("Penguin")) {
                SocialManager.instance.ReportAchievemnt("YOUR_ACHIEVEMENT_ID_PENGUIN");
            }
        }
        awakened = true;
        SoundManager.PlaySfx("sound_elephant_cry", 1f, "sound", false);
        ani.SetInteger("state", 4);
        Universe.instance.isWin = true;
    }

    void Update () {
        if (awakened == false) {
            // rotation.z is the quaternion component, which is sin(angle/2) for a rotation about
            // z. So 0.2 corresponds to a tilt of about 23 degrees.
            if (gameObject.transform.rotation.z >= 0.2) {
                Awakened();
            }

            if (gameObject.transform.rotation.z <= -0.2) {
                Awakened();
            }
        }
    }
}
