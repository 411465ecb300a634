/*
 * Counts a number shown in a Text up or down toward a target, moving a fixed share of the
 * remaining gap each frame. Every change writes the rounded value and replays the Animator on the
 * same object.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextJumpNum : MonoBehaviour
{
    [SerializeField]
    Text text;
    [SerializeField]
    float toAimNum;
    public float ToAimNum
    {
        get { return toAimNum; }
        set { toAimNum = value; }
    }
    [SerializeField]
    float nowNum;

    public float NowNum
    {
        get { return nowNum; }
        set
        {
            nowNum = value;
            UpdateDataText();
        }
    }

    [SerializeField]
    float reactionTime;
    [SerializeField]
    bool jump;

    GameEvent<bool> PlayEffectEvent;

    /// <summary>
    /// This needs an Animator on this GameObject, otherwise GetComponent returns null and Play
    /// throws. The animation restarts on every frame the count moves.
    /// </summary>
    private void UpdateDataText()
    {
        if (text != null)
            text.text = Mathf.RoundToInt(NowNum) + string.Empty;
        GetComponent<Animator>().Play(0);
    }

    public void InitJumpArea(float initNum, float variation, float rate, GameEvent<bool> OnPlayEffect)
    {
        PlayEffectEvent = OnPlayEffect;
        NowNum = initNum;
        jump = true;

        SetJumpArea(variation, rate);
        Debug.Log(NowNum);
    }

    /// <summary>
    /// The target is relative to the current value. The optional callback gets true as the count
    /// starts.
    /// </summary>
    public void SetJumpArea(float variation, float rate)
    {
        ToAimNum = NowNum + variation;
        reactionTime = rate;
        jump = true;

        if(PlayEffectEvent != null)
        {
            PlayEffectEvent(true);
        }

        Debug.Log(NowNum);
    }

    void Start()
    {
        if (GetComponent<Text>())
        {
            text = GetComponent<Text>();
        }
    }

    private void Update()
    {
        if (jump)
        {
            // Example: from 100 toward 200 with a rate of 0.1, the count goes 110, 119, 127.1, and
            // so on, with each step being a tenth of the gap left.
            NowNum = Mathf.MoveTowards(NowNum, ToAimNum, Mathf.Abs(ToAimNum - NowNum) * reactionTime);

            // Stops once both values match when rounded, as the text shows them, since the shrinking
            // step only nears the target and never reaches it.
            if (Mathf.RoundToInt(NowNum) == Mathf.RoundToInt(ToAimNum))
            {
                jump = false;
            }
        }
    }
}
