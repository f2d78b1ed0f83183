// Stand-in for Google Play Games (a sign-in service with a leaderboard): not the real plug-in, only
// the members the game's scripts use. Sign-in succeeds only while the host has an account signed
// in; scores are kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    using GooglePlayGames.BasicApi;

    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        static readonly Dictionary<string, Dictionary<string, long>> boards = new Dictionary<string, Dictionary<string, long>>();
        bool signedIn;

        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();
        public static bool DebugLogEnabled { get; set; }
        // The account the host's signin command set; none at start.
        public static string account;

        internal static void Reset()
        {
            boards.Clear();
            account = null;
            Instance.signedIn = false;
            Social.Active = null;
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration) { }

        public ILocalUser localUser { get { return this; } }

        public string userName { get { return signedIn ? account : ""; } }

        public void Authenticate(Action<bool> callback)
        {
            signedIn = account != null;
            callback(signedIn);
        }

        public bool IsAuthenticated() { return signedIn; }

        public void SignOut() { signedIn = false; }

        static Dictionary<string, long> Board(string leaderboardId)
        {
            if (!boards.ContainsKey(leaderboardId))
                boards[leaderboardId] = new Dictionary<string, long>();
            return boards[leaderboardId];
        }

        // Keeps the reported score as the player's best on that board.
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            long best;
            if (signedIn && (!Board(board).TryGetValue(account, out best) || score > best))
                Board(board)[account] = score;
            callback(signedIn);
        }

        // Calls back with the player's own score on that board; no score when there is none.
        public void LoadScores(string leaderboardId, LeaderboardStart start, int rowCount, LeaderboardCollection collection, LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback)
        {
            long score;
            Score found = signedIn && Board(leaderboardId).TryGetValue(account, out score) ? new Score { value = score } : null;
            callback(new LeaderboardScoreData { PlayerScore = found });
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            Debug.Log("Leaderboard " + leaderboardId + ":");
            foreach (KeyValuePair<string, long> entry in Board(leaderboardId).OrderByDescending(e => e.Value))
                Debug.Log("  " + entry.Key + " " + entry.Value);
        }

        class Score : IScore
        {
            public long value { get; set; }
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public enum LeaderboardStart { TopScores }
    public enum LeaderboardCollection { Public }
    public enum LeaderboardTimeSpan { AllTime }

    public class LeaderboardScoreData
    {
        public IScore PlayerScore { get; internal set; }
    }

    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
        }
    }
}
