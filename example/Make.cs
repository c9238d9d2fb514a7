using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>What the Unity editor did for the scenes: objects, texts, buttons wired to their handlers, menus with animators.</summary>
public static class Make
{
    public static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        if (!active) go.SetActive(false);
        return go;
    }

    public static GameObject At(string name, float x, float y, GameObject parent = null)
    {
        GameObject go = Obj(name, parent);
        go.transform.localPosition = new Vector3(x, y, 0f);
        return go;
    }

    public static Text Label(string name, GameObject parent)
    {
        return Obj(name, parent).AddComponent<Text>();
    }

    public static GameObject Clickable(string name, GameObject parent, UnityAction onClick, bool active = true)
    {
        GameObject go = Obj(name, parent, active);
        go.AddComponent<Button>().onClick.AddListener(onClick);
        return go;
    }

    /// <summary>A page toggle: a button whose child "On" marks the current page.</summary>
    public static GameObject Toggle(string name, GameObject parent, UnityAction onClick)
    {
        GameObject go = Clickable(name, parent, onClick);
        go.AddComponent<BToggle>().toggle = Obj("On", go, false);
        return go;
    }

    /// <summary>A menu with its animator, whose closing clip (state 1) ends in the hide event.</summary>
    public static T Menu<T>(string name, GameObject canvas, string hideEvent = "a_Hide") where T : Menu
    {
        GameObject go = Obj(name, canvas);
        go.AddComponent<Animator>().AddEvent("state", 1, hideEvent);
        return go.AddComponent<T>();
    }

    /// <summary>Blank art: the sprites are missing.</summary>
    public static Sprite Sprite(string name)
    {
        return new Sprite { name = name };
    }
}
