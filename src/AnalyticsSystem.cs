/*
 * Sends a named custom event with its data to Unity Analytics, but only while
 * GameManager.instance.enableAnalytics is set.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class AnalyticsSystem : MonoBehaviour {
    
	public static void Send (string name, Dictionary<string,object> data) {
        if (GameManager.instance.enableAnalytics) {
            Analytics.CustomEvent (name, data);
        }
    }
}
