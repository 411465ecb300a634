/*
 * Runs the end-of-run result panel. When enabled, it shows score and best, commits a new best with
 * a count-up animation, and then shows the return, retry and share buttons. Share uses a separate
 * camera canvas and grants a reward marker on a cooldown stored in GameSave. The reborn, retry and
 * return buttons call handlers that the owner assigns to Reborn, reStart and returnHome.
 */
using UnityEngine;
using UnityEngine.UI;

internal class UI_Finish : UI_Base
{
    [SerializeField]
    Button btn_Reborn;
    [SerializeField]
    Button btn_ReturnHome;
    [SerializeField]
    Button btn_More;
    [SerializeField]
    Button btn_NoThank;
    [SerializeField]
    Text score;
    [SerializeField]
    Text best;
    [SerializeField]
    Text time;
    [SerializeField]
    Button btn_Share;
    private GameObject ShareCamera;
    Text ShareBestLabel;
    Text ShareScoreLabel;

    /// <summary>
    /// Static, so its value is shared by every UI_Finish instance and survives disabling the panel.
    /// </summary>
    static bool isreborn;
    float timeflow;
    internal GameEvent Reborn;
    internal GameEvent returnHome;
    internal GameEvent reStart;
    /// <summary>
    /// The best score from before the latest new record; sharing uses it to show the old best.
    /// </summary>
    private int lastBest;
    int lastTime = 5;
    void Start()
    {
        ShareCamera = GameObject.Find("ShareCamera");
        ShareScoreLabel = GameObject.Find("ShareCamera/Canvas/Score").GetComponent<Text>();
        ShareBestLabel = GameObject.Find("ShareCamera/Canvas/Best/Text").GetComponent<Text>();

        btn_Reborn.onClick.AddListener(RebornGame);
        btn_More.onClick.AddListener(MoreOnce);
        btn_ReturnHome.onClick.AddListener(ReturnHome);
        btn_NoThank.onClick.AddListener(NoReborn);

        btn_Share.onClick.AddListener(OnShareGame);
    }

    private void OnShareGame()
    {
        // When the run did not reach the best, the share image shows the best and this run's
        // score.
        if (GameSave.Instance().Score < GameSave.Instance().Best)
        {
            ShareBestLabel.text = (GameSave.Instance().Best) + string.Empty;
            ShareScoreLabel.text = (GameSave.Instance().Score) + string.Empty;
            Debug.Log(lastBest + "      11111111111111111111111111111111111111111111111111111111111111             " + GameSave.Instance().Best);
        }
        else
        {
            // After a new record, Best already equals Score, so the share image shows the old best
            // and the new one. It falls back to Best when no earlier best was recorded.
            if(lastBest == 0)
                ShareBestLabel.text = GameSave.Instance().Best + string.Empty;
            else
                ShareBestLabel.text = lastBest + string.Empty;
            ShareScoreLabel.text = (GameSave.Instance().Best) + string.Empty;
        }
        ShareCamera.SetActive(true);
        // The screenshot helper calls ShareOk or ShareFail afterwards, and both turn the share
        // camera off again.
        GALRALOR_Share.Instance.StartShotScreen(ShareOk, ShareFail, GALRALOR_Share.Instance.OnShareImage);
    }

    private void ShareFail()
    {
        ShareCamera.SetActive(false);
        Debug.Log("分享失败");
    }

    private void ShareOk()
    {
        var nowTime = new System.TimeSpan(System.DateTime.Now.Ticks);
        var lastReward = new System.TimeSpan(GameSave.Instance().ShareRewardTime.Ticks);
        // Duration makes the gap absolute, so a stored time later than now also counts toward the
        // cooldown.
        System.TimeSpan span = lastReward.Subtract(nowTime).Duration();
        if (span.TotalSeconds >= GameDefine.ShareRewardCD)
        {
            GameSave.Instance().ShareRewardTime = System.DateTime.Now;
            btn_Share.transform.GetChild(0).gameObject.SetActive(false);
        }
        ShareCamera.SetActive(false);
        Debug.Log("分享成功");
    }

    void Awake()
    {
    }
    /// <summary>
    /// Show_Btn commits the best score through TimeOver. The second UpdateResultData then shows the
    /// updated Best.
    /// </summary>
    private void OnEnable()
    {
        Show_Btn();
        UpdateResultData();
        btn_Share.gameObject.SetActive(false);
        Debug.Log(btn_ReturnHome.transform.localPosition);    
    }

    void RateSUCC(bool tre)
    {

    }

    private void UpdateResultData()
    {
        Debug.Log("UpdateBest----------------------------------///////////////" + GameSave.Instance().Score + "          " + GameSave.Instance().Best);
        score.text = GameSave.Instance().Score + string.Empty;
        best.text = GameSave.Instance().Best + string.Empty;
    }

    private void RebornGame()
    {
        try
        {
            // Errors from the ad SDK are caught and only logged, so a failed video leaves the
            // panel as it is.
            SeeVideo();
        }
        catch
        {
            Debug.Log("视频出现错误");
        }
    }

    private void SeeVideo()
    {
        AndroidSDK.Instance.CAll_ShowInterstitialAd(VideoCallBack);
    }

    private void VideoCallBack(bool result)
    {
        try
        {
            Debug.Log("UI_GameEnd VideoCallBack" + result);
            // The player is revived only on a true result and only when a Reborn handler is
            // assigned.
            if (result)
            {
                Debug.Log("点击复活");
                if (Reborn != null)
                {
                    isreborn = true;
                    Reborn();
                }
            }
        }
        catch
        {
            Debug.Log("视频回调出现错误");
        }
    }

    private void VideoCancelBack()
    {
        Debug.Log("UI_GameEnd VideoCancelBack");
    }

    private void MoreOnce()
    {
        if (reStart != null)
        {
            isreborn = false;
            reStart();
        }
        Debug.Log("点击重来");

    }
    private void ReturnHome()
    {
        if (returnHome != null)
        {
            isreborn = false;
            returnHome();
        }

        Debug.Log("点击返回");
    }

    /// <summary>
    /// isreborn is set true at the start, so the reborn and no-thanks buttons are hidden. The
    /// branch at the end then always runs, calling NoReborn and the rate prompt.
    /// </summary>
    private void Show_Btn()
    {
        Debug.Log("进入结算的初始化-----------、、、");
        isreborn = true;
        UpdateResultData();
        // Replaces any earlier UpdateBest handler, so GameSave can refresh these labels whenever
        // the best changes.
        GameSave.Instance().UpdateBest = UpdateResultData;

        lastTime = Mathf.RoundToInt(timeflow);
        timeflow = isreborn ? 0 : 5;

        if (Mathf.RoundToInt(timeflow) != lastTime)
        {
            Debug.Log("dengyuta-------------------");
            btn_Reborn.transform.parent.GetComponent<Animator>().enabled = true;
            btn_Reborn.transform.parent.GetComponent<Animator>().Play(0);
            lastTime = Mathf.RoundToInt(timeflow);
        }
        Debug.Log("budengdengyuta-------------------");
        btn_Reborn.gameObject.SetActive(!isreborn);
        btn_NoThank.gameObject.SetActive(!isreborn);

        time.transform.parent.gameObject.SetActive(false);
        best.transform.parent.gameObject.SetActive(true);
        score.gameObject.SetActive(true);

        btn_ReturnHome.gameObject.SetActive(false);
        btn_Share.gameObject.SetActive(false);
        btn_More.gameObject.SetActive(false);
        if (isreborn)
        {
            NoReborn();
            AndroidSDK.Instance.Rate(RateSUCC, false);
        }
    }

    private void NoReborn()
    {
        TimeOver();
    }

    private void OnPlayEffect(bool play)
    {
        if (play)
        {
            transform.Find("Best/Effect_UI_Finish").gameObject.SetActive(true);
            transform.Find("Best/Effect_UI_Finish").GetComponent<Animator>().Play(0);
        }
        else
        {
            transform.Find("Best/Effect_UI_Finish").gameObject.SetActive(false);
        }
    }

    private void TimeOver()
    {
        // Only a score strictly above Best counts as a new record; an equal score does not.
        if (GameSave.Instance().Score > GameSave.Instance().Best)
        {
            lastBest = GameSave.Instance().Best;

            GameSave.Instance().NoBreakCount = 0;
            // Example: with an old best of 80 and a score of 120, the label counts from 80 up by
            // 40 at a rate of 0.1, playing the best effect, before Best is set to 120.
            best.GetComponent<TextJumpNum>().InitJumpArea(GameSave.Instance().Best, GameSave.Instance().Score - GameSave.Instance().Best, 0.1f, OnPlayEffect);
            GameSave.Instance().Best = GameSave.Instance().Score;
        }
        else
        {
            // NoBreakCount returns to zero on a new record and otherwise grows by one per run.
            GameSave.Instance().NoBreakCount++;
        }

        isreborn = true;
        btn_Reborn.gameObject.SetActive(false);
        btn_NoThank.gameObject.SetActive(false);
        time.transform.parent.gameObject.SetActive(false);

        btn_ReturnHome.gameObject.SetActive(true);


        var nowTime = new System.TimeSpan(System.DateTime.Now.Ticks);
        var lastReward = new System.TimeSpan(GameSave.Instance().ShareRewardTime.Ticks);
        System.TimeSpan span = lastReward.Subtract(nowTime).Duration();
        // While the share reward is still cooling down, the reward marker on the share button is
        // hidden; once it is over, the marker shows again.
        btn_Share.transform.GetChild(0).gameObject.SetActive(span.TotalSeconds >= GameDefine.ShareRewardCD);
        btn_More.gameObject.SetActive(true);
        try
        {
            ShowAdvertisement();
        }
        catch
        {
            Debug.Log("评价");
        }
    }

    private void OnCheckSecondReviewStatus(bool isReviewStatus)
    {

    }

    void BuriedPoint()
    {
        // Sends one GA_Event name per game mode; any other mode sends nothing.
        switch (Manager_Game.Instance.GameModel)
        {
            case GameModel.crazy:
                AndroidSDK.Instance.GA_Event("CrazyModel");
                break;
            case GameModel.ordnary:
                AndroidSDK.Instance.GA_Event("OrdnaryModel");
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    void RateSuccess(bool obj)
    {
    }
    /// <summary>
    /// 回调函数必须的
    /// </summary>
    /// <param name="obj"></param>
    void RateSuccessIllegal(bool obj)
    {
        // Stores the rating result in GameSave.RateSuccess.
        GameSave.Instance().RateSuccess = obj;
        Debug.Log("RateSuccessIllegal:" + obj);
    }


    void ShowAdvertisement()
    {
        // Counts one more finished game each time TimeOver runs; the rest only logs the date and
        // counters.
        GameSave.Instance().GameCount += 1;
        System.DateTime nowTime = System.DateTime.Now;
        Debug.Log("当前日期：" + nowTime.Day);
        Debug.Log("本地日期：" + GameSave.Instance().NowDays.Day);
        Debug.Log("当前游戏次数：" + GameSave.Instance().GameCount);
        Debug.Log("当日评价显示次数：" + GameSave.Instance().RateCountForDay);
    }
    void OnClick()
    {
    }
    void OnClose()
    {
    }
}
