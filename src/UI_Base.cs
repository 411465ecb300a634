/*
 * Base for UI panels, holding three callbacks. Each one fires at most once and is then cleared, so
 * it must be assigned again before the next use.
 */
using UnityEngine;

public class UI_Base : MonoBehaviour
{
    public GameEvent onClose;
    public GameEvent onGoNext;
    public GameEvent onGoBack;

    protected void GoNext()
    {
        if (onGoNext != null)
        {
            onGoNext();
            onGoNext = null;
        }
    }

    protected void GoBack()
    {
        if (onGoBack != null)
        {
            onGoBack();
            onGoBack = null;
        }
    }

    internal void Close()
    {
        if (onClose != null)
        {
            onClose();
            onClose = null;
        }
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 把金额数字转成K,M
    /// </summary>
    /// <param name="money"></param>
    /// <returns></returns>
    internal string ToMoney(float money)
    {
        // Examples: 500 stays "$500". 12340 becomes 1234 / 100, giving "$12.34k". 25000000 becomes
        // 2500 / 100, giving "$25m". A value of exactly 10000 gets no unit.
        string unit = string.Empty;
        if (money > 10000000f)
        {
            money = Mathf.Round(money / 10000f) / 100f;
            unit = "m";
        }
        else if (money > 10000f)
        {
            money = Mathf.Round(money / 10f) / 100f;
            unit = "k";
        }
        return "$" + money + unit;
    }
}
