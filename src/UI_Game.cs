/*
 * Drives the in-game HUD. Awake publishes the instance in the static current, so tasks can push
 * progress to it. Start hooks GameSave's UpdateScore to refresh and pulse the score label. Task
 * pads are indexed by an event type's integer value. Each frame polls the SDK's banner state.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Game : UI_Base
{

    /// <summary>
    /// Set in Awake, so it is null until a UI_Game has woken up. Tasks call UpdateTaskUI through
    /// it.
    /// </summary>
    public static UI_Game current;
    System.DateTime bannerTime;
    public static bool bannerSwitch = true;
    public Text Score;

    [SerializeField]
    private Transform[] TaskPads;
    [SerializeField]
    bool openTask;
    float time;
    private void UpdateScore()
    {
        Score.text = GameSave.Instance().Score + string.Empty;
        TextScale();
    }
    void Awake()
    {
        current = this;
    }

    void Start()
    {
        bannerTime = System.DateTime.Now;
        Score.text = GameSave.Instance().Score + string.Empty;
        // Replaces any earlier UpdateScore handler with this panel's refresh.
        GameSave.Instance().UpdateScore = UpdateScore; 
    }

    public void UpdateTaskUI(int typeUI, int currentValue, int maxValue)
    {
        // Indexes past the end of TaskPads are skipped without error.
        if (TaskPads.Length > typeUI)
        {
            Transform TaskPad = TaskPads[typeUI];
            TaskPad.GetComponentInChildren<Text>(true).text = currentValue + "/" + maxValue;
            // The cast makes this a float division: for example, 15 of 30 fills the slider to 0.5.
            TaskPad.GetComponentInChildren<Slider>(true).value = (float)currentValue / maxValue;
            if (currentValue >= maxValue)
            {
                Animator animator = TaskPad.GetComponent<Animator>();
                animator.enabled = true;
                animator.Play(0);
                // Once a task is full, the pad animation replays and the star effect appears at
                // the pad's position, converted into this panel's local space.
                UIUpgrade.current.ShowStarUpgrade(transform.InverseTransformPoint(animator.transform.position));
            }
        }
    }

    private void OnTaskPadClick()
    {
    }

    private void TextScale()
    {
        if (Score.GetComponent<Animator>() != null)
        {
            Score.GetComponent<Animator>().enabled = true;
            Score.GetComponent<Animator>().Play(0);
        }
    }

    public void StartGameOpenTask(bool open)
    {
        // All pads share one parent, so this shows or hides them together.
        if (TaskPads.Length > 0)
            TaskPads[0].parent.gameObject.SetActive(open);
    }

    private void OnEnable()
    {
        AndroidSDK.bannertime = 2;
        ApplicatinMain.isGame = true;
    }
    /// <summary>
    /// 结束了（开了纪录、返回首页）
    /// </summary>
    public void ResetUIGame()
    {
        openTask = false;
        Score.GetComponent<Animator>().enabled = false;
    }
    // Update is called once per frame
    void Update()
    {
        AndroidSDK.Instance.Update_BannerIsShow();
    }
}
