using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using System;

/// <summary>
/// Handles Play Games sign-in, achievements and leaderboards. Awake publishes the last instance to
/// wake in instance.
/// </summary>
public class SocialManager : MonoBehaviour {
    #region Variables
    public static SocialManager instance;
    public AchievementMap.AchievementEntry[] achievements;
   
    Dictionary<string, IAchievement> _achievementDict = new Dictionary<string, IAchievement>();

    readonly List<AchievementData> _achievements = new List<AchievementData>();
    #endregion

    void Awake() {
        instance = this;
        // Copies each inspector entry into AchievementData so the step count can be looked up by
        // id.
        for (int i = 0; i < achievements.Length; i++) {
            _achievements.Add(new AchievementData(achievements[i].ID, achievements[i].countOfSteps));
        }

        // Only this path fills _achievementDict, so getAchievement finds ids only on iPhone.
        if (Application.platform == RuntimePlatform.IPhonePlayer) {
            // подключаем достижение
            Social.LoadAchievements(onAchievementsLoadComplete);
        }
    }

    void onAchievementsLoadComplete(IAchievement[] achievements) {
        //добавляем в список достижений
        foreach (IAchievement ach in achievements) {
            // Dictionary.Add throws on a duplicate id.
            _achievementDict.Add(ach.id, ach);
        }

        /*если какое-либо достижение, которое мы указали в AchievementsMap
        не найдено, мы его добавляем.*/
        for (int i = 0; i < _achievements.Count; i++) {
            AchievementData achievementData = _achievements[i];
            // Configured ids that the platform did not return get a locally created achievement,
            // so every configured id has an entry.
            if (!_achievementDict.ContainsKey(achievementData.id)) {
                // создаем
                IAchievement newAchievement = Social.CreateAchievement();
                // загружаем id к созданному объекту
                newAchievement.id = achievementData.id;
               // добавляем в список
                _achievementDict.Add(newAchievement.id, newAchievement);
            }
        }
    }
    
    void Start() {
        // косметическая настройка
        PlayGamesPlatform.DebugLogEnabled = true;
        // Activate makes Play Games the Social.Active platform. The casts to PlayGamesPlatform
        // below depend on it.
        PlayGamesPlatform.Activate();

        // WaitForSecondsRealtime ignores Time.timeScale, so sign-in still starts after 2 s if the
        // game is paused.
        StartCoroutine(c_Authenticate(2));
    }

    public void BT_Authenticate() {
        StartCoroutine(c_Authenticate(.1f));
    }

    IEnumerator c_Authenticate(float time) {
        yield return new WaitForSecondsRealtime(time);
        Social.localUser.Authenticate(onProcessAuthentication);
    }

    public void Reset() {
    }

    /// <summary>
    /// Achievements are loaded once, on the first frame after sign-in succeeds.
    /// </summary>
    bool _update = true;
    void Update() {
        // Loading achievements from social network
        // Загрузка достижений из соц. сети
        if (Social.localUser.authenticated && _update) {
            _update = false;
            Social.LoadAchievements(ProcessLoadedAchievements);
        }
    }

    /* обработка состояния аутентификации */
    void onProcessAuthentication(bool success) {
        Debug.Log("onProcessAuthentication: " + success);
    }

	void ProcessLoadedAchievements (IAchievement[] achievements) {
		if (achievements.Length == 0)
			Debug.Log ("Error: no achievements found");
		else {
			Debug.Log ("Got " + achievements.Length + " achievements");
		
			foreach (IAchievement achievement in achievements) {
                print("ID: " + achievement.id);
                print("Completed: " + achievement.completed);
                print("Percent: " + achievement.percentCompleted);
                
            }
			
		}
	}
    /// <summary>
    ///  Show leaderboard board
    /// </summary>
    /// <param name="ID_board"></param>
    public static void BT_ShowLiderboard(string ID_board) {
        ((PlayGamesPlatform)Social.Active).SetDefaultLeaderboardForUI(ID_board);
        Social.ShowLeaderboardUI();   
    }

    /// <summary>
    /// Event button for show achievements
    /// </summary>
    public static void BT_ShowAchievements() {
        Social.ShowAchievementsUI();
    }

    /// <summary>
    /// Add score to leaderboard
    /// </summary>
    /// <param name="score"></param>
    /// <param name="ID_board"></param>
    public void ReportScore(long score,string ID_board) {
        Social.ReportScore(score, ID_board, onReportProgressComplete);
    }
    /// <summary>
    /// Add achievement in account
    /// </summary>
    /// <param name="id"></param>
    public void ReportAchievemnt(string id) {
        
        // Does nothing unless the user is signed in.
        if (Social.localUser.authenticated) {
            print("ID: " +id);
                // A one-step achievement is unlocked outright at 100%. Any other achievement is
                // advanced by one step.
                if (getAchievementData(id).steps == 1) {
                ((PlayGamesPlatform)Social.Active).ReportProgress(id, 100f, onReportProgressComplete);
                print(100);
            } else {
                ((PlayGamesPlatform)Social.Active).IncrementAchievement(id, 1, onReportProgressComplete);
                print(1);
            }
            
        }

    }

    /// <summary>
    /// Search and return achievement data by id
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public AchievementData getAchievementData(string id)
    {
        // Linear search that returns null when the id is not configured.
        for (int i = 0; i < _achievements.Count; i++)
        {
            AchievementData achievementData = _achievements[i];
            if (achievementData.id == id)
            {
                return achievementData;
            }
        }
        return null;
    }


    /// <summary>
    /// give a achievement by id
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public IAchievement getAchievement(string id)
    {
        return _achievementDict[id];
    }

    /// <summary>
    /// callBack reaction Progress
    /// </summary>
    /// <param name="result"></param>
    void onReportProgressComplete(bool result)
    {
        if (result) Debug.Log("successful"); else Debug.Log("failed");

    }


}


/// <summary>
/// class AchivementsMap - Create New Achivement
/// </summary>
public class AchievementMap : ScriptableObject
{
    [System.Serializable]
    public class AchievementEntry
    {
        public string Name;
        public string ID;

        public int countOfSteps;

    }
}

public class AchievementData
{
    public string id;
    public int steps;

    public AchievementData(string id, int steps)
    {
        this.id = id;
        this.steps = steps;

    }
}
