/*
 * Stand-in for Google Play Games (not the plug-in itself): only the members that src/ calls. Nobody
 * is ever signed in, so every report answers false, and the achievement and leaderboard screens
 * only print that they would open.
 */
using System;
using UnityEngine;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ILocalUser
    {
        public static bool DebugLogEnabled;
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();
        public static void InitializeInstance(BasicApi.PlayGamesClientConfiguration configuration) { }
        public static PlayGamesPlatform Activate() { return Instance; }
        public ILocalUser localUser { get { return this; } }

        public void Authenticate(Action<bool> callback)
        {
            Console.WriteLine("Play Games: not signed in");
            callback(false);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Console.WriteLine("Play Games: achievement " + achievementID + " " + progress + " % not sent, not signed in");
            callback(false);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            Console.WriteLine("Play Games: score " + score + " to " + board + " not sent, not signed in");
            callback(false);
        }

        public void ShowAchievementsUI() { Console.WriteLine("Play Games: would open the achievements"); }

        public void ShowLeaderboardUI(string board) { Console.WriteLine("Play Games: would open the leaderboard " + board); }
    }
}
