/*
 * Persists game settings, per-mode scores and timestamps in PlayerPrefs through one lazily created
 * shared instance. Every getter reads PlayerPrefs again on each access, so the backing fields only
 * cache the last value read or written. Most setters compare the new value with the stored one and
 * write and call PlayerPrefs.Save only when it differs. Best and Score pick their key from the
 * current GameModel, so changing the mode changes which pair of values they read and write. Times
 * are stored as invariant-culture strings so they parse the same way under any device locale.
 */
using System.Globalization;
using UnityEngine;

public class GameSave
{

    private static GameSave _instance;

    #region 游戏难度
    /// <summary>
    /// Cache of the last mode read or written; the property never returns it without reading
    /// PlayerPrefs first.
    /// </summary>
    GameModel gameModel;
    public GameModel GameModel
    {
        get
        {
            // Stored as an int; when the key is missing the enum value 0 is used.
            gameModel = (GameModel)PlayerPrefs.GetInt("GameModel", 0);

            return gameModel;
        }
        set
        {
            // Reads the stored mode through the getter so the comparison below is against
            // PlayerPrefs, not a stale cache.
            gameModel = GameModel;
            if (gameModel != value)
            {
                gameModel = value;
                PlayerPrefs.SetInt("GameModel", (int)gameModel);
                PlayerPrefs.Save();
            }
        }
    }
    #endregion

    #region 摄像机震动值
    /// <summary>
    /// Only holds the converted int for the write; the getter reads PlayerPrefs directly.
    /// </summary>
    int shake = 1;
    public bool Shake
    {
        get
        {
            // A missing key defaults to 1, so shaking is on until the player turns it off.
            return PlayerPrefs.GetInt("Shake", 1) > 0;
        }
        set
        {
            // Stored as 1 or 0 because PlayerPrefs has no bool type.
            shake = value ? 1 : 0;
            PlayerPrefs.SetInt("Shake", shake);
            PlayerPrefs.Save();
        }
    }

    #endregion

    #region 历史最佳
    int best;
    public GameEvent UpdateBest;
    public int Best
    {
        get
        {
            // For any mode other than crazy or ordnary nothing is read, and the last cached best
            // is returned.
            switch (GameModel)
            {
                case GameModel.crazy:
                    best = PlayerPrefs.GetInt("BestCrazy", 0);

                    break;
                case GameModel.ordnary:
                    best = PlayerPrefs.GetInt("BestOrdnary", 0);

                    break;
                default:
                    break;
            }
            return best;
        }
        set
        {
            // Comparing with the getter means an unchanged best causes no write. A mode outside
            // the two cases writes nothing, although the cache is still updated.
            if(value!= Best)
            {
                best = value;
                switch (GameModel)
                {
                    case GameModel.crazy:
                        PlayerPrefs.SetInt("BestCrazy", best);
                        PlayerPrefs.Save();
                        break;
                    case GameModel.ordnary:
                        PlayerPrefs.SetInt("BestOrdnary", best);
                        PlayerPrefs.Save();
                        break;
                    default:
                        break;
                }
               
            }
        }
    }
    #endregion

    #region 累计得分

    int score;
    public GameEvent UpdateScore;
    public int Score
    {
        get {

            // Each mode keeps its own score key, so switching mode switches the score being shown.
            switch (GameModel)
            {
                case GameModel.crazy:
                    score = PlayerPrefs.GetInt("ScoreCrazy", 0);
       
                    break;
                case GameModel.ordnary:
                    score = PlayerPrefs.GetInt("ScoreOrdnary", 0);
            
                    break;
                default:
                    break;
            }

            return score;
        }
        set {

            // The write and the UpdateScore notification happen only when the value really
            // changes. For example, setting 0 while the stored score is already 0 fires nothing.
            if(value!=Score)
            {
                score = value;
                switch (GameModel)
                {
                    case GameModel.crazy:
                        PlayerPrefs.SetInt("ScoreCrazy", score);
                        PlayerPrefs.Save();
                        break;
                    case GameModel.ordnary:
                        PlayerPrefs.SetInt("ScoreOrdnary", score);
                        PlayerPrefs.Save();
                        break;
                    default:
                        break;
                }
                if(UpdateScore !=null)
                {
                    UpdateScore();
                }
            }
        }
    }

    #endregion

    #region 当日评分次数
    int rateCount;
    internal int RateCountForDay
    {
        get
        {
            // A missing key counts as 0.
            rateCount= PlayerPrefs.GetInt("RateCountForDay", 0);
            return rateCount;
        }
        set
        {
            // Loads the stored count first, so the comparison is against PlayerPrefs rather than
            // the cache.
            rateCount = RateCountForDay;
            if(rateCount !=value)
            {
                PlayerPrefs.SetInt("RateCountForDay", value);
                PlayerPrefs.Save();
                rateCount = value;
            }
        }
   
    }
    #endregion

    #region NowDays
    System.DateTime nowDay;
    internal System.DateTime NowDays
    {
        get
        {

            // With no saved key, the default DateTime is formatted and parsed back in the
            // invariant culture, so the result is that same default value.
            nowDay = System.DateTime.Parse(PlayerPrefs.GetString("NowDays", new System.DateTime().ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);

            return nowDay;
        }
        set
        {
            // Same pattern as the other setters: read the stored value, then write only on change.
            nowDay = NowDays;
            if (nowDay != value)
            {
                PlayerPrefs.SetString("NowDays", value.ToString(CultureInfo.InvariantCulture));
                PlayerPrefs.Save();
                nowDay = value;
            }
        }
    }

    #endregion
    #region 玩家评分 最后一次显示评分提示的时间

    System.DateTime rateShowTime;
    public System.DateTime RateShowTime
    {
        get
        {
            // Without a stored key the field is not reset, so it returns the default DateTime or
            // whatever was last set in this run.
            if (PlayerPrefs.HasKey("RateShowTime"))
            {
                rateShowTime = System.DateTime.Parse(PlayerPrefs.GetString("RateShowTime"), CultureInfo.InvariantCulture);
            }
            return rateShowTime;
        }
        set
        {
            // Compares with the cached field, not with PlayerPrefs. Setting the default DateTime
            // while the field is still at its default therefore writes nothing.
            if (rateShowTime != value)
            {
                rateShowTime = value;
                PlayerPrefs.SetString("RateShowTime", rateShowTime.ToString(CultureInfo.InvariantCulture));
                PlayerPrefs.Save();
            }
        }
    }
    #endregion

    #region 玩家首次游戏时间记录
    System.DateTime firstStartTime;
    public System.DateTime FirstStartTime
    {
        get
        {
            // Same lazy read as RateShowTime: the field changes only when the key exists.
            if (PlayerPrefs.HasKey("FirstStartTime"))
            {
                firstStartTime = System.DateTime.Parse(PlayerPrefs.GetString("FirstStartTime"), CultureInfo.InvariantCulture);
            }
            return firstStartTime;
        }
        set
        {
            // Written only when it differs from the cached field.
            if (firstStartTime != value)
            {
                firstStartTime = value;
                PlayerPrefs.SetString("FirstStartTime", firstStartTime.ToString(CultureInfo.InvariantCulture));
                PlayerPrefs.Save();
            }
        }
    }
    #endregion

    #region 玩家不死亡次数评分提示显示条件
    internal int noBreakCount;
    internal int NoBreakCount
    {
        get
        {
            // A missing key counts as 0.
            noBreakCount = PlayerPrefs.GetInt("NoBreakCount", 0);
            return noBreakCount;
        }
        set
        {
            // Loads the stored count before comparing, so only real changes are saved.
            noBreakCount = NoBreakCount;
            if (noBreakCount != value)
            {
                PlayerPrefs.SetInt("NoBreakCount", value);
                PlayerPrefs.Save();
                noBreakCount = value;
            }
        }
    }
    #endregion

    #region 游戏次数
    int gameCount;
    internal int GameCount
    {
        get
        {
            // A missing key counts as 0.
            gameCount = PlayerPrefs.GetInt("GameCount", 0);
            return gameCount;
        }
        set
        {
            // Read first and write only if the value changed.
            gameCount = GameCount;
            if (gameCount != value)
            {
                PlayerPrefs.SetInt("GameCount", value);
                PlayerPrefs.Save();
                gameCount = value;
            }
        }
    }
    #endregion

    #region 音效
    bool sound_SFX_Volume;
    public bool Sound_SFX_Volume
    {
        get {

            // Stored as a bool string. bool.Parse accepts the "True"/"False" written by ToString,
            // and a missing key means enabled.
            sound_SFX_Volume = bool.Parse(PlayerPrefs.GetString("Sound_SFX_Volume", true.ToString()));

            return sound_SFX_Volume;
        }
        set {

            // Loads the stored flag so the write happens only on change.
            sound_SFX_Volume = Sound_SFX_Volume;
            if (sound_SFX_Volume != value)
            {
                PlayerPrefs.SetString("Sound_SFX_Volume", value.ToString());
                PlayerPrefs.Save();
                sound_SFX_Volume = value;
            }
            // OnSFXChange is raised on every set, even when the value is unchanged, with the value
            // now in effect.
            if (OnSFXChange != null)
            {
                OnSFXChange(sound_SFX_Volume);
            }
        }
    }
    #endregion

    #region 背景音乐
    bool sound_Music_Volume;
    public bool Sound_Music_Volume
    {
        get
        {
            // A missing key means music is enabled.
            sound_Music_Volume = bool.Parse(PlayerPrefs.GetString("Sound_Music_Volume", true.ToString()));
            return sound_Music_Volume;
        }
        set
        {
            sound_Music_Volume = Sound_Music_Volume;
            if (sound_Music_Volume != value)
            {
                PlayerPrefs.SetString("Sound_Music_Volume", value.ToString());
                PlayerPrefs.Save();
                sound_Music_Volume = value;
            }
            // Listeners are notified on every set, changed or not.
            if (OnMusicChange != null)
            {
                OnMusicChange(sound_Music_Volume);
            }
        }
    }
    #endregion

    #region 游戏音效
    bool soundVolume;
    /// <summary>
    /// Change events for the sound settings. OnMusicChange and OnSFXChange are raised by their
    /// setters; the SoundVolume setter raises none.
    /// </summary>
    internal GameEvent<bool> OnMusicChange;
    internal GameEvent<bool> OnSoundChange;
    internal GameEvent<bool> OnSFXChange;

    public bool SoundVolume
    {
        get
        {
            // A missing key means sound is enabled.
            soundVolume = bool.Parse(PlayerPrefs.GetString("SoundVolume", true.ToString()));
            return soundVolume;
        }
        set
        {
            // Load the stored flag so the write below happens only on change.
            soundVolume = SoundVolume;
            if (soundVolume != value)
            {
                PlayerPrefs.SetString("SoundVolume", value.ToString());
                PlayerPrefs.Save();
                soundVolume = value;
            }
        }
    }
    #endregion

    #region 玩家已经评分
    private bool rateSuccess;
    public bool RateSuccess
    {
        get
        {
            // A missing key counts as true, so a player is treated as rated until false is stored.
            rateSuccess = bool.Parse(PlayerPrefs.GetString("RateSuccess", true.ToString()));
            return rateSuccess;
        }

        set
        {
            // Load the stored flag and write only if it differs.
            rateSuccess = RateSuccess;
            if (rateSuccess != value)
            {
                PlayerPrefs.SetString("RateSuccess", value.ToString());
                PlayerPrefs.Save();
                rateSuccess = value;
            }
        }
    }

    #endregion

    #region 分享奖励的时间
    System.DateTime shareRewardTime;
    internal System.DateTime ShareRewardTime
    {
        get
        {
            // With no stored key the field keeps its current value. Before any set this is the
            // default DateTime.
            if (PlayerPrefs.HasKey("ShareRewardTime"))
            {
                shareRewardTime = System.DateTime.Parse(PlayerPrefs.GetString("ShareRewardTime"), CultureInfo.InvariantCulture);
            }
            return shareRewardTime;
        }
        set
        {
            // Compares with the cached field; the save happens only on change.
            if (shareRewardTime != value)
            {
                shareRewardTime = value;
                PlayerPrefs.SetString("ShareRewardTime", shareRewardTime.ToString(CultureInfo.InvariantCulture));
                PlayerPrefs.Save();
            }
        }
    }
    #endregion

    //单例
    public static GameSave Instance()
    {
        // Created on first request. Later calls return the same instance, and it is not locked for
        // use from several threads.
        if (_instance == null)
        {
            _instance = new GameSave();
        }
        return _instance;
    }
}
