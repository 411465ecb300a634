/*
 * Holds game tuning values and prompt texts as static properties backed by PlayerPrefs. Each
 * getter reads its key with the static field as the fallback, stores the result back in that field
 * and returns it. The field initializer is therefore used only until a key has been written. Each
 * setter updates the field, writes the key and calls PlayerPrefs.Save at once, so a change lasts
 * across restarts. Keys are the property names, and all properties share one PlayerPrefs store.
 */
using UnityEngine;
using VacuumShaders.CurvedWorld;

public class GameDefine
{
    /// <summary>
    /// Every member is static, so an instance carries no state of its own; values are reached
    /// through the class name.
    /// </summary>
    public GameDefine()
    {
    }

    /// <summary>
    /// 地板贴图数量
    /// </summary>
    static int floorMaps = 7;
    /// <summary>
    /// With no FloorMaps key saved, a read returns 7. After FloorMaps = 9 the value is saved, and
    /// every later read returns 9, in this run or after a restart. A saved key always wins over the
    /// initializer, so editing the 7 here does not change devices that have already saved a value.
    /// </summary>
    public static int FloorMaps
    {
        get
        {
            // The field is passed as the fallback and then overwritten with the result, so it
            // holds the last value read or written through this property.
            floorMaps = PlayerPrefs.GetInt("FloorMaps", floorMaps);
            return floorMaps;
        }
        set
        {
            floorMaps = value;
            PlayerPrefs.SetInt("FloorMaps", floorMaps);
            // Save runs on every assignment, so setting many values in a row writes the store once
            // per assignment.
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// 无敌下降速度
    /// </summary>
    static float wudiSpeed = 29;
    public static float WudiSpeed
    {
        get
        {
            wudiSpeed = PlayerPrefs.GetFloat("WudiSpeed", wudiSpeed);
            return wudiSpeed;
        }
        set
        {
            wudiSpeed = value;
            PlayerPrefs.SetFloat("WudiSpeed", wudiSpeed);
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// 控制灵敏度
    /// </summary>
    static float controllerSensibility = 2.5f;
    public static float ControllerSensibility
    {
        get
        {
            controllerSensibility = PlayerPrefs.GetFloat("ControllerSensibility", controllerSensibility);
            return controllerSensibility;
        }
        set
        {
            controllerSensibility = value;
            PlayerPrefs.SetFloat("ControllerSensibility", controllerSensibility);
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// 最短底盘滚动时间
    /// </summary>
    static float minSpeed = 10;
    /// <summary>
    /// Reads wudiTime, whose initializer appears further down. Static field initializers all run
    /// before this getter can be called, so with no saved key the first read still falls back to
    /// 10.
    /// </summary>
    public static float WudiTime
    {
        get
        {
            wudiTime = PlayerPrefs.GetFloat("WudiTime", wudiTime);
            return wudiTime;
        }
        set
        {
            wudiTime = value;
            PlayerPrefs.SetFloat("WudiTime", wudiTime);
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// 最短底盘滚动时间
    /// </summary>
    public static float MinSpeed
    {
        get
        {
            // MinSpeed (default 10) and MaxSpeed (default 25) sit under separate keys, so setting
            // one never touches the other, and nothing here compares the two.
            minSpeed = PlayerPrefs.GetFloat("MinSpeed", minSpeed);
            return minSpeed;
        }
        set
        {
            minSpeed = value;
            PlayerPrefs.SetFloat("MinSpeed", minSpeed);
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// 最长底盘滚动时间
    /// </summary>
    static float maxSpeed = 25;
    public static float MaxSpeed
    {
        get
        {
            maxSpeed = PlayerPrefs.GetFloat("MaxSpeed", maxSpeed);
            return maxSpeed;
        }
        set
        {
            maxSpeed = value;
            PlayerPrefs.SetFloat("MaxSpeed", maxSpeed);
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// 匀速速度
    /// </summary>
    static float acceleratedSpeed = 0.1f;
    public static float AcceleratedSpeed
    {
        get
        {
            // Like every getter here, this one asks PlayerPrefs on each read instead of once, so a
            // value saved elsewhere under AcceleratedSpeed is seen at the next read.
            acceleratedSpeed = PlayerPrefs.GetFloat("AcceleratedSpeed", acceleratedSpeed);
            return acceleratedSpeed;
        }
        set
        {
            acceleratedSpeed = value;
            PlayerPrefs.SetFloat("AcceleratedSpeed", acceleratedSpeed);
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// 无敌时间
    /// </summary>
    static float wudiTime = 10;
    /// <summary>
    /// 地板节点生成距离
    /// </summary>
    static float partZ = 9;
    public static float PartZ
    {
        get
        {
            // Default 9. The lookup repeats on every read, so code that reads this many times per
            // frame repeats the PlayerPrefs call each time.
            partZ = PlayerPrefs.GetFloat("PartZ", partZ);
            return partZ;
        }
        set
        {
            partZ = value;
            PlayerPrefs.SetFloat("PartZ", partZ);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// 分数满3000送球个数
    /// </summary>
    static int addBallNum1 = 50;
    public static int AddBallNum1
    {
        get
        {
            // AddBallNum1 and AddBallNum2 both default to 50 but use separate keys, so changing
            // one leaves the other at its own stored or default value.
            addBallNum1 = PlayerPrefs.GetInt("AddBallNum1", addBallNum1);
            return addBallNum1;
        }
        set
        {
            addBallNum1 = value;
            PlayerPrefs.SetInt("AddBallNum1", addBallNum1);
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// 分数满6000送球个数
    /// </summary>
    static int addBallNum2 = 50;
    public static int AddBallNum2
    {
        get
        {
            addBallNum2 = PlayerPrefs.GetInt("AddBallNum2", addBallNum2);
            return addBallNum2;
        }
        set
        {
            addBallNum2 = value;
            PlayerPrefs.SetInt("AddBallNum2", addBallNum2);
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// 分数区间阻挡物最大个数
    /// </summary>
    static int canBlockOneL0 = 30;
    public static int CanBlockOneL0
    {
        get
        {
            // The L0 counts default to 30, 60 and 80 and the L1 counts to 20 and 50. Each has its
            // own key, so any one can be changed alone, and no getter checks them against each
            // other.
            canBlockOneL0 = PlayerPrefs.GetInt("CanBlockOneL0", canBlockOneL0);
            return canBlockOneL0;
        }
        set
        {
            canBlockOneL0 = value;
            PlayerPrefs.SetInt("CanBlockOneL0", canBlockOneL0);
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// 分数区间阻挡物最大个数
    /// </summary>
    static int canBlockTwoL0 = 60;
    public static int CanBlockTwoL0
    {
        get
        {
            canBlockTwoL0 = PlayerPrefs.GetInt("CanBlockTwoL0", canBlockTwoL0);
            return canBlockTwoL0;
        }
        set
        {
            canBlockTwoL0 = value;
            PlayerPrefs.SetInt("CanBlockTwoL0", canBlockTwoL0);
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// 分数区间阻挡物最大个数
    /// </summary>
    static int canBlockThreeL0 = 80;
    public static int CanBlockThreeL0
    {
        get
        {
            canBlockThreeL0 = PlayerPrefs.GetInt("CanBlockThreeL0", canBlockThreeL0);
            return canBlockThreeL0;
        }
        set
        {
            canBlockThreeL0 = value;
            PlayerPrefs.SetInt("CanBlockThreeL0", canBlockThreeL0);
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// 分数区间阻挡物最小个数
    /// </summary>
    static int canBlockOneL1 = 20;
    public static int CanBlockOneL1
    {
        get
        {
            canBlockOneL1 = PlayerPrefs.GetInt("CanBlockOneL1", canBlockOneL1);
            return canBlockOneL1;
        }
        set
        {
            canBlockOneL1 = value;
            PlayerPrefs.SetInt("CanBlockOneL1", canBlockOneL1);
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// 分数区间阻挡物最小个数
    /// </summary>
    static int canBlockTwoL1 = 50;
    public static int CanBlockTwoL1
    {
        get
        {
            canBlockTwoL1 = PlayerPrefs.GetInt("CanBlockTwoL1", canBlockTwoL1);
            return canBlockTwoL1;
        }
        set
        {
            canBlockTwoL1 = value;
            PlayerPrefs.SetInt("CanBlockTwoL1", canBlockTwoL1);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// 起始的游戏球个数
    /// </summary>
    static int startBall = 5;
    public static int StartBall
    {
        get
        {
            // StartBall defaults to 5 and RebornBall to 10. Both are saved as ints, so a value set
            // through these properties comes back unchanged.
            startBall = PlayerPrefs.GetInt("StartBall", startBall);
            return startBall;
        }
        set
        {
            startBall = value;
            PlayerPrefs.SetInt("StartBall", startBall);
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// 复活一次的游戏球个数
    /// </summary>
    static int rebornBall = 10;
    public static int RebornBall
    {
        get
        {
            rebornBall = PlayerPrefs.GetInt("RebornBall", rebornBall);
            return rebornBall;
        }
        set
        {
            rebornBall = value;
            PlayerPrefs.SetInt("RebornBall", rebornBall);
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// 开始获得无敌的最小数
    /// </summary>
    static int ranCountMin = 5;
    public static int RanCountMin
    {
        get
        {
            // RanCountMin (default 5) and RanCountMax (default 7) are saved independently;
            // whichever was set last is kept as is, with no check between them.
            ranCountMin = PlayerPrefs.GetInt("RanCountMin", ranCountMin);
            return ranCountMin;
        }
        set
        {
            ranCountMin = value;
            PlayerPrefs.SetInt("RanCountMin", ranCountMin);
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// 开始获得无敌的最大数
    /// </summary>
    static int ranCountMax = 7;
    public static int RanCountMax
    {
        get
        {
            ranCountMax = PlayerPrefs.GetInt("RanCountMax", ranCountMax);
            return ranCountMax;
        }
        set
        {
            ranCountMax = value;
            PlayerPrefs.SetInt("RanCountMax", ranCountMax);
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// 初始的弹出星星个数
    /// </summary>
    static int baseStarNum = 1;
    /// <summary>
    /// Internal properties are visible only inside this assembly but use the same PlayerPrefs store
    /// and save pattern as the public ones.
    /// </summary>
    internal static int BaseStarNum
    {
        get
        {
            baseStarNum = PlayerPrefs.GetInt("BaseStarNum", baseStarNum);
            return baseStarNum;
        }
        set
        {
            baseStarNum = value;
            PlayerPrefs.SetInt("BaseStarNum", baseStarNum);
            PlayerPrefs.Save();
        }
    }

    static string rateTitleStr = "玩的开心吗？";
    internal static string RateTitleStr
    {
        get
        {
            // String getters use GetString with the field as fallback, so once a text has been
            // saved, the saved text is returned even if the literal here is later changed.
            rateTitleStr = PlayerPrefs.GetString("RateTitleStr", rateTitleStr);
            return rateTitleStr;
        }
        set
        {
            rateTitleStr = value;
            PlayerPrefs.SetString("RateTitleStr", rateTitleStr);
            PlayerPrefs.Save();
        }
    }
    static string rateTextStr = "给我们个暖心评价吧，有了您的评价我们会做的更好~";
    internal static string RateTextStr
    {
        get
        {
            rateTextStr = PlayerPrefs.GetString("RateTextStr", rateTextStr);
            return rateTextStr;
        }
        set
        {
            rateTextStr = value;
            PlayerPrefs.SetString("RateTextStr", rateTextStr);
            PlayerPrefs.Save();
        }
    }

    static string rateSuccessStr = "现在就去";
    internal static string RateSuccessStr
    {
        get
        {
            rateSuccessStr = PlayerPrefs.GetString("RateSuccessStr", rateSuccessStr);
            return rateSuccessStr;
        }
        set
        {
            rateSuccessStr = value;
            PlayerPrefs.SetString("RateSuccessStr", rateSuccessStr);
            PlayerPrefs.Save();
        }
    }

    static string rateFailedStr = "以后再说";
    internal static string RateFailedStr
    {
        get
        {
            rateFailedStr = PlayerPrefs.GetString("RateFailedStr", rateFailedStr);
            return rateFailedStr;
        }
        set
        {
            rateFailedStr = value;
            PlayerPrefs.SetString("RateFailedStr", rateFailedStr);
            PlayerPrefs.Save();
        }
    }

    static string rateOkText = "谢谢！";
    internal static string RateOkText
    {
        get
        {
            rateOkText = PlayerPrefs.GetString("RateOkText", rateOkText);
            return rateOkText;
        }
        set
        {
            rateOkText = value;
            PlayerPrefs.SetString("RateOkText", rateOkText);
            PlayerPrefs.Save();
        }
    }

    static string rateTitleStrIllegal = "玩的开心吗？";
    internal static string RateTitleStrIllegal
    {
        get
        {
            // The Illegal texts start out equal to the texts above but live under their own keys,
            // so setting one set leaves the other unchanged.
            rateTitleStrIllegal = PlayerPrefs.GetString("RateTitleStrIllegal", rateTitleStrIllegal);
            return rateTitleStrIllegal;
        }
        set
        {
            rateTitleStrIllegal = value;
            PlayerPrefs.SetString("RateTitleStrIllegal", rateTitleStrIllegal);
            PlayerPrefs.Save();
        }
    }
    static string rateTextStrIllegal = "给我们个暖心评价吧，有了您的评价我们会做的更好~";
    internal static string RateTextStrIllegal
    {
        get
        {
            rateTextStrIllegal = PlayerPrefs.GetString("RateTextStrIllegal", rateTextStrIllegal);
            return rateTextStrIllegal;
        }
        set
        {
            rateTextStrIllegal = value;
            PlayerPrefs.SetString("RateTextStrIllegal", rateTextStrIllegal);
            PlayerPrefs.Save();
        }
    }

    static string rateSuccessStrIllegal = "现在就去";
    internal static string RateSuccessStrIllegal
    {
        get
        {
            rateSuccessStrIllegal = PlayerPrefs.GetString("RateSuccessStrIllegal", rateSuccessStrIllegal);
            return rateSuccessStrIllegal;
        }
        set
        {
            rateSuccessStrIllegal = value;
            PlayerPrefs.SetString("RateSuccessStrIllegal", rateSuccessStrIllegal);
            PlayerPrefs.Save();
        }
    }

    static string rateFailedStrIllegal = "以后再说";
    internal static string RateFailedStrIllegal
    {
        get
        {
            rateFailedStrIllegal = PlayerPrefs.GetString("RateFailedStrIllegal", rateFailedStrIllegal);
            return rateFailedStrIllegal;
        }
        set
        {
            rateFailedStrIllegal = value;
            PlayerPrefs.SetString("RateFailedStrIllegal", rateFailedStrIllegal);
            PlayerPrefs.Save();
        }
    }

    static string rateOkTextIllegal = "谢谢！";
    internal static string RateOkTextIllegal
    {
        get
        {
            rateOkTextIllegal = PlayerPrefs.GetString("RateOkTextIllegal", rateOkTextIllegal);
            return rateOkTextIllegal;
        }
        set
        {
            rateOkTextIllegal = value;
            PlayerPrefs.SetString("RateOkTextIllegal", rateOkTextIllegal);
            PlayerPrefs.Save();
        }
    }

    static int breakScore;
    public static int BreakScore
    {
        get
        {
            // The field has no initializer, so the fallback is 0 until a value is saved under
            // BreakScore.
            breakScore = PlayerPrefs.GetInt("BreakScore", breakScore);
            return breakScore;
        }
        set
        {
            breakScore = value;
            PlayerPrefs.SetInt("BreakScore", breakScore);
            PlayerPrefs.Save();
        }
    }

    static bool bannerGap;

    public static bool BannerGap
    {
        get
        {
            // PlayerPrefs has no bool type, so the flag is saved as 1 or 0. The getter falls back
            // to 0 rather than to the field, so it reads false until set true, and any nonzero
            // stored int reads as true.
            bannerGap = PlayerPrefs.GetInt("BannerGap", 0) != 0;
            return bannerGap;
        }
        set
        {
            bannerGap = value;
            PlayerPrefs.SetInt("BannerGap", bannerGap ? 1 : 0);
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// 间隔离开时间  超过时间回到开始界面
    /// </summary>
    static float gapTime = 150;

    public static float GapTime
    {
        get
        {
            // Default 150, saved as a float under GapTime and read back on each access.
            gapTime = PlayerPrefs.GetFloat("GapTime", gapTime);
            return gapTime;
        }
        set
        {
            gapTime = value;
            PlayerPrefs.SetFloat("GapTime", gapTime);
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// 身体半径

    /// </summary>
    static float bodyRadius = 0.4f;

    internal static float BodyRadius
    {
        get
        {
            // BodyRadius defaults to 0.4 and BackRate to 2; both are floats with their own keys.
            bodyRadius = PlayerPrefs.GetFloat("BodyRadius", bodyRadius);
            return bodyRadius;
        }
        set
        {
            bodyRadius = value;
            PlayerPrefs.SetFloat("BodyRadius", bodyRadius);
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// 退后距离
    /// </summary>
    static float backRate = 2;

    internal static float BackRate
    {
        get
        {
            backRate = PlayerPrefs.GetFloat("BackRate", backRate);
            return backRate;
        }
        set
        {
            backRate = value;
            PlayerPrefs.SetFloat("BackRate", backRate);
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// 看广告无敌时间
    /// </summary>
    static float rewardWuDiTime = 6;

    internal static float RewardWuDiTime
    {
        get
        {
            rewardWuDiTime = PlayerPrefs.GetFloat("RewardWuDiTime", rewardWuDiTime);
            return rewardWuDiTime;
        }
        set
        {
            rewardWuDiTime = value;
            PlayerPrefs.SetFloat("RewardWuDiTime", rewardWuDiTime);
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// 对话评价奖励
    /// </summary>
    static int rateBallNum = 5;

    public static int RateBallNum
    {
        get
        {
            // RateBallNum and AddStarNum both default to 5 under separate keys.
            rateBallNum = PlayerPrefs.GetInt("RateBallNum", rateBallNum);
            return rateBallNum;
        }
        set
        {
            rateBallNum = value;
            PlayerPrefs.SetInt("RateBallNum", rateBallNum);
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// 对话强制奖励
    /// </summary>
    static int addStarNum = 5;

    internal static int AddStarNum
    {
        get
        {
            addStarNum = PlayerPrefs.GetInt("AddStarNum", addStarNum);
            return addStarNum;
        }
        set
        {
            addStarNum = value;
            PlayerPrefs.SetInt("AddStarNum", addStarNum);
            PlayerPrefs.Save();
        }
    }

    static int primary_Event_Block = 2;

    internal static int Primary_Event_Block
    {
        get
        {
            // The Primary values default to 2, 2 and 100 and the Step values to 4, 300 and 4. Each
            // of the six has its own key.
            primary_Event_Block = PlayerPrefs.GetInt("Primary_Event_Block", primary_Event_Block);
            return primary_Event_Block;
        }
        set
        {
            primary_Event_Block = value;
            PlayerPrefs.SetInt("Primary_Event_Block", primary_Event_Block);
            PlayerPrefs.Save();
        }
    }
    static int primary_Event_Sugar = 2;

    internal static int Primary_Event_Sugar
    {
        get
        {
            primary_Event_Sugar = PlayerPrefs.GetInt("Primary_Event_Sugar", primary_Event_Sugar);
            return primary_Event_Sugar;
        }
        set
        {
            primary_Event_Sugar = value;
            PlayerPrefs.SetInt("Primary_Event_Sugar", primary_Event_Sugar);
            PlayerPrefs.Save();
        }
    }
    static int primary_Event_Score = 100;

    internal static int Primary_Event_Score
    {
        get
        {
            primary_Event_Score = PlayerPrefs.GetInt("Primary_Event_Score", primary_Event_Score);
            return primary_Event_Score;
        }
        set
        {
            primary_Event_Score = value;
            PlayerPrefs.SetInt("Primary_Event_Score", primary_Event_Score);
            PlayerPrefs.Save();
        }
    }

    static int step_Event_Block = 4;

    public static int Step_Event_Block
    {
        get
        {
            step_Event_Block = PlayerPrefs.GetInt("Step_Event_Block", step_Event_Block);
            return step_Event_Block;
        }
        set
        {
            step_Event_Block = value;
            PlayerPrefs.SetInt("Step_Event_Block", step_Event_Block);
            PlayerPrefs.Save();
        }
    }
    static int step_Event_Score = 300;

    public static int Step_Event_Score
    {
        get
        {
            step_Event_Score = PlayerPrefs.GetInt("Step_Event_Score", step_Event_Score);
            return step_Event_Score;
        }
        set
        {
            step_Event_Score = value;
            PlayerPrefs.SetInt("Step_Event_Score", step_Event_Score);
            PlayerPrefs.Save();
        }
    }
    static int step_Event_Sugar = 4;

    public static int Step_Event_Sugar
    {
        get
        {
            step_Event_Sugar = PlayerPrefs.GetInt("Step_Event_Sugar", step_Event_Sugar);
            return step_Event_Sugar;
        }
        set
        {
            step_Event_Sugar = value;
            PlayerPrefs.SetInt("Step_Event_Sugar", step_Event_Sugar);
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// 下次免费分享球时间   两小时发一次  7200秒
    /// </summary>
    static float shareRewardCD = 7200;

    internal static float ShareRewardCD
    {
        get
        {
            // Default 7200. A value saved under ShareRewardCD replaces it at the next read, like
            // the other floats here.
            shareRewardCD = PlayerPrefs.GetFloat("ShareRewardCD", shareRewardCD);
            return shareRewardCD;
        }
        set
        {
            shareRewardCD = value;
            PlayerPrefs.SetFloat("ShareRewardCD", shareRewardCD);
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// 每次分享可以获得的球的个数  默认5个
    /// </summary>
    static int shareBallNum = 5;
    public static int ShareBallNum {
        get {
            // Default 5. Reads fall back to the field and cache the result, and writes save at
            // once, the same as every other property here.
            shareBallNum = PlayerPrefs.GetInt("ShareBallNum", shareBallNum);
            return shareBallNum;
        }
        set {
            shareBallNum = value;
            PlayerPrefs.SetInt("ShareBallNum", shareBallNum);
            PlayerPrefs.Save();
        }
    }
}
