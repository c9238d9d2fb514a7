// Stand-in for the Google Play Games plugin: the platform gets its client from the project's
// PlayGamesClientFactory; on the phone build a local player signs in. Achievements unlocked or
// incremented are kept in memory and printed; the achievements and leaderboard screens print.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        readonly IPlayGamesClient client;
        readonly Dictionary<string, PlayGamesAchievement> achievements = new Dictionary<string, PlayGamesAchievement>();
        string defaultLeaderboard;

        public static bool DebugLogEnabled { get; set; }

        PlayGamesPlatform(IPlayGamesClient client) { this.client = client; }

        public static PlayGamesPlatform Activate()
        {
            PlayGamesPlatform platform = new PlayGamesPlatform(PlayGamesClientFactory.GetPlatformPlayGamesClient(new PlayGamesClientConfiguration()));
            Social.Active = platform;
            return platform;
        }

        public ILocalUser localUser { get { return this; } }
        public bool authenticated { get { return client.IsAuthenticated(); } }
        public void Authenticate(Action<bool> callback) { client.Authenticate(callback); }

        public void SetDefaultLeaderboardForUI(string leaderboardId) { defaultLeaderboard = leaderboardId; }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (!authenticated) { callback(false); return; }
            Get(achievementID).percentCompleted = progress;
            Console.WriteLine("Achievement " + achievementID + ": " + progress + "%");
            callback(true);
        }

        public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
        {
            if (!authenticated) { callback(false); return; }
            PlayGamesAchievement achievement = Get(achievementID);
            achievement.steps += steps;
            Console.WriteLine("Achievement " + achievementID + ": " + achievement.steps + " steps");
            callback(true);
        }

        PlayGamesAchievement Get(string id)
        {
            if (!achievements.ContainsKey(id)) achievements[id] = new PlayGamesAchievement { id = id };
            return achievements[id];
        }

        /// <summary>
        /// Only achievements reported or incremented in this run come back, at once; the real
        /// plugin loads the game's achievements from the service.
        /// </summary>
        public void LoadAchievements(Action<IAchievement[]> callback) { callback(new List<IAchievement>(achievements.Values).ToArray()); }
        public IAchievement CreateAchievement() { return new PlayGamesAchievement(); }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            // The score is only printed, even with nobody signed in, and the callback reports only
            // sign-in; the real plugin submits the score to the service.
            Console.WriteLine("Score " + score + " to " + board);
            callback(authenticated);
        }

        public void ShowAchievementsUI()
        {
            List<string> list = new List<string>();
            foreach (PlayGamesAchievement a in achievements.Values) list.Add(a.id + (a.completed ? " unlocked" : " " + a.steps + " steps"));
            Console.WriteLine("Achievements screen: " + (list.Count == 0 ? "none yet" : string.Join(", ", list)));
        }

        public void ShowLeaderboardUI() { Console.WriteLine("Leaderboard screen: " + defaultLeaderboard); }
    }

    public class PlayGamesAchievement : IAchievement
    {
        public string id { get; set; }
        public int steps;
        public double percentCompleted { get; set; }
        /// <summary>
        /// Only ReportProgress can complete an achievement here, since steps never do; the real
        /// service unlocks an incremental achievement when its steps reach the total.
        /// </summary>
        public bool completed { get { return percentCompleted >= 100; } }
    }

    public interface IClientImpl { }
}

namespace GooglePlayGames.BasicApi
{
    using System;

    public interface IPlayGamesClient
    {
        void Authenticate(Action<bool> callback);
        bool IsAuthenticated();
    }

    public class PlayGamesClientConfiguration { }

    /// <summary>The editor's client: nobody signs in.</summary>
    public class DummyClient : IPlayGamesClient
    {
        public void Authenticate(Action<bool> callback) { callback(false); }
        public bool IsAuthenticated() { return false; }
    }
}

namespace GooglePlayGames.OurUtils
{
    public static class Logger
    {
        public static void d(string msg)
        {
            if (PlayGamesPlatform.DebugLogEnabled) System.Console.WriteLine(" [Play Games Plugin] DEBUG: " + msg);
        }
    }
}

namespace GooglePlayGames.Native
{
    using System;
    using GooglePlayGames.BasicApi;

    /// <summary>The phone's client: a local player signs in.</summary>
    public class NativeClient : IPlayGamesClient
    {
        bool signedIn;

        public NativeClient(PlayGamesClientConfiguration configuration, IClientImpl clientImpl) { }

        public void Authenticate(Action<bool> callback)
        {
            signedIn = true;
            Console.WriteLine("Play Games: signed in as the local player");
            callback(true);
        }

        public bool IsAuthenticated() { return signedIn; }
    }
}

namespace GooglePlayGames.Android
{
    public class AndroidClient : IClientImpl { }
}
