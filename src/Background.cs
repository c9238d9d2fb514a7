/*
 * Keeps exactly one background active. Set hides every object in backgrounds and then shows the
 * one at index stage, and Awake shows index 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class Background : MonoBehaviour {
    public static Background instance;
    public List<GameObject> backgrounds = new List<GameObject>();

    void Awake () {
        instance = this;
        Set(0);
    }

    public static void Set (int stage) {
        foreach (GameObject tempObj in instance.backgrounds) {
            tempObj.SetActive(false);
        }
        instance.backgrounds[stage].SetActive(true);
    }

    void Update () {
        
    }
}
