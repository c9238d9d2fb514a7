// Stand-in for iTween: MoveTo(obj, Hash("x", value, "time", seconds)) moves the object's world x
// there, linearly over that game time; a new move on an object replaces the old one.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    float from, to, duration, elapsed;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
        tween.from = target.transform.position.x;
        tween.to = System.Convert.ToSingle(args["x"]);
        tween.duration = System.Convert.ToSingle(args["time"]);
        tween.elapsed = 0f;
    }

    void Update()
    {
        if (elapsed >= duration) return;
        elapsed += Time.deltaTime;
        float blend = elapsed >= duration ? 1f : elapsed / duration;
        Vector3 p = transform.position;
        transform.position = new Vector3(from + (to - from) * blend, p.y, p.z);
    }
}
