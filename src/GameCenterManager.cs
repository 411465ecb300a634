/*
 * Wraps Unity's Social API behind one lazily created object. The first read of Instance builds a
 * BoardInfo for each LeaderboardId entry and starts signing in the local user. When sign-in
 * succeeds, a waiting init callback is fired and boards 0 and 1 load their scores, which
 * BoardInfo.Update copies into plain fields. ReportScore sends a score to the board whose id
 * matches. After a successful upload it reloads that board, so the cached score, rank and top
 * score follow. Results all arrive later through the Handle methods, so callers learn outcomes
 * only through the callbacks they pass in.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using VacuumShaders.CurvedWorld;

public class GameCenterManager
{
    /// <summary>
    /// Created on the first read of Instance; the private constructor keeps other code from making
    /// a second one.
    /// </summary>
    private static GameCenterManager _instance;
    private GameCenterSign signCallBack;
    /// <summary>
    /// Holds only the callback of the latest ReportScore call, so a second report sent before the
    /// first answers makes both results go to the newer callback.
    /// </summary>
    private UploadLeaderboard uploadScoreCallback;
    private UploadAchievement upLoadEventCallBack;
    /// <summary>
    /// Set only by HandleAuthenticated and true only after a successful sign-in;
    /// SetGameCenterInitCallBack reads it to decide whether to call back at once.
    /// </summary>
    private bool GameCenterState = false;
    private string userInfo;


    //排行榜id
    public string[] LeaderboardId = new string[] { "Best_Score1","Best_Score2"};
    /// <summary>
    /// Built in Init in the same order as LeaderboardId, so entries 0 and 1 pair with
    /// HandleLeaderboardLoaded0/1 and HandleScoreReported0/1.
    /// </summary>
    public List<BoardInfo> boardInfos;
    private GameCenterManager()
    {

    }
    public static GameCenterManager Instance
    {
        get
        {
            if (_instance==null)
            {
                _instance = new GameCenterManager();
                // Init runs after _instance is assigned, so anything that reads Instance while
                // Init runs gets this object instead of creating another.
                _instance.Init();
            }
            return _instance;
        }
    }
    void Init()
    {
        boardInfos = new List<BoardInfo>();
        for (int i = 0; i < LeaderboardId.Length; i++)
        {
            var newBoard = new BoardInfo();
            newBoard.LeaderboardId = LeaderboardId[i];
            boardInfos.Add(newBoard);
        }
        // Sign-in finishes later through HandleAuthenticated; until then GameCenterState stays
        // false and no board has a leaderboard object.
        Social.localUser.Authenticate(HandleAuthenticated);
    }

    private GameCenterSign InitCallback;
    /// <summary>
    /// If sign-in has already succeeded, the callback runs at once and is not kept; otherwise it
    /// waits for HandleAuthenticated. Only the last callback passed in is kept.
    /// </summary>
    public void SetGameCenterInitCallBack(GameCenterSign cb)
    {
        InitCallback = cb;
        if (GameCenterState)
        {
            cb(GameCenterState);
            InitCallback = null;
        }
    }

    /// <summary>
    /// Called by the Social API when sign-in ends; the result sets GameCenterState and decides
    /// whether the boards are loaded.
    /// </summary>
    void HandleAuthenticated(bool success)
    {
        GameCenterState = success;
        Debug.Log("*** HandleAuthenticated: success = " + success);
        if (success)
        {
            userInfo = "Username: " + Social.localUser.userName +
                    "\nUser ID: " + Social.localUser.id +
                    "\nIsUnderage: " + Social.localUser.underage;
            Debug.Log("gamecenter初始化成功");
            Debug.Log(userInfo);
            if (InitCallback != null)
            {
                InitCallback(true);
                InitCallback = null;
            }

            // Indexes 0 and 1 are used directly, so LeaderboardId needs at least two entries. Each
            // board has its own loaded handler because LoadScores reports only a bool, not which
            // board finished.
            boardInfos[0].leaderBoard = Social.CreateLeaderboard();
            boardInfos[0].leaderBoard.id = boardInfos[0].LeaderboardId;
            boardInfos[0].leaderBoard.LoadScores(HandleLeaderboardLoaded0);
            
            boardInfos[1].leaderBoard = Social.CreateLeaderboard();
            boardInfos[1].leaderBoard.id = boardInfos[1].LeaderboardId;
            boardInfos[1].leaderBoard.LoadScores(HandleLeaderboardLoaded1);
        }
        else
        {
            if (InitCallback!=null)
            {
                InitCallback(false);
            }
            Debug.Log("gamecenter初始化失败");
        }
    }
    public void HandleLeaderboardLoaded0(bool success)
    {
        if (success)
        {
            boardInfos[0].Update();
        }
    }
    public void HandleLeaderboardLoaded1(bool success)
    {
        if (success)
        {
            boardInfos[1].Update();
        }
    }
    public void ShowAchievementsUI()
    {
        if (Social.localUser.authenticated)
        {
            Social.ShowAchievementsUI();
        }
    }

    public void ShowLeaderboardUI()
    {
        if (Social.localUser.authenticated)
        {
            Social.ShowLeaderboardUI();
        }
    }
    
    /// <summary>
    /// The id chooses the handler, so the board refreshed after the upload is the one whose
    /// LeaderboardId equals id.
    /// </summary>
    public void ReportScore(int Score,string id,UploadLeaderboard UploadCallback)
    {
        uploadScoreCallback = UploadCallback;
        if (Social.localUser.authenticated)
        {
            if (id==boardInfos[0].LeaderboardId)
            {
                Social.ReportScore(Score, id, HandleScoreReported0);
            }
            if (id == boardInfos[1].LeaderboardId)
            {
                Social.ReportScore(Score, id, HandleScoreReported1);
            }
        }
        else
        {

            // When not signed in, the callback gets false at once and the service is never
            // contacted.
            uploadScoreCallback(false);

        }
    }

    void HandleScoreReported0(bool success)
    {

        Debug.Log("*** HandleScoreReported: success = " + success);
        if (success)
        {
            uploadScoreCallback(true);
            // A new leaderboard object is created and loaded, so BoardInfo.Update picks up the
            // score just sent, such as a new rank.
            boardInfos[0].leaderBoard = Social.CreateLeaderboard();
            boardInfos[0].leaderBoard.id = LeaderboardId[0];
            boardInfos[0].leaderBoard.LoadScores(HandleLeaderboardLoaded0);
        }
        else
        {
            uploadScoreCallback(false);
        }
    }
    void HandleScoreReported1(bool success)
    {

        Debug.Log("*** HandleScoreReported: success = " + success);
        if (success)
        {
            uploadScoreCallback(true);
            boardInfos[1].leaderBoard = Social.CreateLeaderboard();
            boardInfos[1].leaderBoard.id = LeaderboardId[1];
            boardInfos[1].leaderBoard.LoadScores(HandleLeaderboardLoaded1);
        }
        else
        {
            uploadScoreCallback(false);
        }
    }

    /// <summary>
    /// Progress is sent only when signed in; otherwise the call does nothing and
    /// HandleProgressReported does not run.
    /// </summary>
    public void ReportProgress(int number,string id)
    {
        if (Social.localUser.authenticated)
        {
            Social.ReportProgress(id, number, HandleProgressReported);
        }
    }
    void HandleProgressReported(bool success)
    {
        // Handle success or failure
        Debug.Log("*** HandleProgressReported: success = " + success);
        // With no event callback stored, the result is only logged.
        if (upLoadEventCallBack == null)
        {
            return;
        }
        if (success)
        {
            upLoadEventCallBack(true);
        }
        else
        {
            upLoadEventCallBack(false);
        }
    }
    

    void HandleFriendsLoaded(bool success)
    {
        Debug.Log("*** HandleFriendsLoaded: success = " + success);
        foreach (IUserProfile friend in Social.localUser.friends)
        {
            Debug.Log("* friend = " + friend);
        }
    }

 
    void HandleAchievementsLoaded(IAchievement[] achievements)
    {
        Debug.Log("* HandleAchievementsLoaded");
        foreach (IAchievement achievement in achievements)
        {
            Debug.Log("* achievement = " + achievement);
        }
    }
    
    void HandleAchievementDescriptionsLoaded(IAchievementDescription[] achievementDescriptions)
    {
        Debug.Log("*** HandleAchievementDescriptionsLoaded");
        foreach (IAchievementDescription achievementDescription in achievementDescriptions)
        {
            Debug.Log("* achievementDescription = " + achievementDescription);
        }
    }

        /// <summary>
        /// Per-board cache of what the last successful score load returned; when a load fails, the
        /// earlier values stay.
        /// </summary>
        public class BoardInfo
        {
            public string LeaderboardId;
            /// <summary>
            /// 历史最高分
            /// </summary>
            public long localScore;
            /// <summary>
            /// 排行榜最高分
            /// </summary>
            public long maxScore;
            /// <summary>
            /// 排名
            /// </summary>
            public int rank;

            public ILeaderboard leaderBoard;

            /// <summary>
            /// Copies values from the loaded leaderboard. It needs leaderBoard to be set. The
            /// player's score and rank are taken only when the player has a score, and scores[0] is
            /// taken as the top score only when the board has an entry.
            /// </summary>
            public void Update()
            {
                if (leaderBoard.localUserScore != null)
                {
                    this.localScore = leaderBoard.localUserScore.value;
                    this.rank = leaderBoard.localUserScore.rank;
                }
                if (leaderBoard.scores.Length > 0)
                {
                    this.maxScore = leaderBoard.scores[0].value;
                }
            }
        }
    }
