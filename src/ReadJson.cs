/*
 * Loads the levels JSON from Resources on Awake. GetValue(3, name) returns Levels["3"][name] as
 * text, wrapped in JsonData.
 */
using UnityEngine;
using LitJson;

public class ReadJson : MonoBehaviour {
    private string file;
    JsonData itemData;

    void Awake () {
        file = Resources.Load<TextAsset>("levels").text;
        itemData = JsonMapper.ToObject(file);
    }

    public JsonData GetValue (int level, string name) {
        return itemData["Levels"][level.ToString()][name].ToString();
    }
}
