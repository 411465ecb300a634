/// <summary>
/// 奖励接口
/// </summary>
public interface IReward
{
    string RewardName
    {
        set;
        get;
    }
    int Value
    {
        set;
        get;
    }


    string Description
    {
        set;
        get;
    }
    /// <summary>
    /// Sets all three properties in one call, with arguments in the order name, value, description.
    /// </summary>
    void InitRewardData(string aRewardName, int aValue,string aDescription);

    void ReachedReward();
}
