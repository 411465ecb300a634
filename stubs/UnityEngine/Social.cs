// Stand-in for the phone's sign-in, leaderboard and achievement service (not rebuilt): a local
// user, kept in memory, who signs in at once and whose best scores and progress are kept here.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
        bool underage { get; }
        IUserProfile[] friends { get; }
    }

    public interface IScore
    {
        long value { get; }
        int rank { get; }
    }

    public interface ILeaderboard
    {
        string id { get; set; }
        void LoadScores(Action<bool> callback);
        IScore localUserScore { get; }
        IScore[] scores { get; }
    }

    public interface IAchievement { }

    public interface IAchievementDescription { }
}

namespace UnityEngine
{
    public static class Social
    {
        class LocalUser : ILocalUser
        {
            public string userName => "LocalPlayer";
            public string id => "local";
            public bool underage => false;
            public bool authenticated { get; set; }
            public IUserProfile[] friends => new IUserProfile[0];

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                callback(true);
            }
        }

        class Score : IScore
        {
            public long value { get; set; }
            public int rank { get; set; }
        }

        class Leaderboard : ILeaderboard
        {
            public string id { get; set; }
            public IScore localUserScore { get; private set; }
            public IScore[] scores { get; private set; } = new IScore[0];

            /// <summary>Answers false while the board holds no score.</summary>
            public void LoadScores(Action<bool> callback)
            {
                bool found = user.authenticated && bests.ContainsKey(id);
                if (found)
                {
                    // Rank is always 1 here, as the local user is the only player; a real service
                    // ranks among all players.
                    localUserScore = new Score { value = bests[id], rank = 1 };
                    scores = new[] { localUserScore };
                }
                callback(found);
            }
        }

        static LocalUser user = new LocalUser();
        static readonly Dictionary<string, long> bests = new Dictionary<string, long>();
        static readonly Dictionary<string, double> progress = new Dictionary<string, double>();

        public static ILocalUser localUser => user;

        public static ILeaderboard CreateLeaderboard() => new Leaderboard();

        /// <summary>Keeps the local user's best on that board.</summary>
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (user.authenticated)
                bests[board] = Math.Max(score, bests.GetValueOrDefault(board, long.MinValue));
            callback(user.authenticated);
        }

        public static void ReportProgress(string achievementID, double progressDone, Action<bool> callback)
        {
            if (user.authenticated)
                progress[achievementID] = progressDone;
            callback(user.authenticated);
        }

        /// <summary>
        /// Prints the boards to the console instead of opening the platform's leaderboard screen as
        /// Unity does.
        /// </summary>
        public static void ShowLeaderboardUI()
        {
            Console.WriteLine("Leaderboards:" + (bests.Count == 0 ? " no scores" : ""));
            foreach (var board in bests.OrderBy(b => b.Key))
                Console.WriteLine($"  {board.Key}: 1. {user.userName} {board.Value}");
        }

        /// <summary>
        /// Prints progress to the console instead of opening the platform's achievements screen.
        /// </summary>
        public static void ShowAchievementsUI()
        {
            Console.WriteLine("Achievements:" + (progress.Count == 0 ? " none" : ""));
            foreach (var a in progress.OrderBy(a => a.Key))
                Console.WriteLine($"  {a.Key}: {a.Value}");
        }

        internal static void Reset()
        {
            user = new LocalUser();
            bests.Clear();
            progress.Clear();
        }
    }
}
