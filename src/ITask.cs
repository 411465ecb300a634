using System.Collections.Generic;

/// <summary>
/// 任务接口
/// </summary>
public interface ITask
{
    string Description
    {
        get;
        set;
    }
    string TaskName
    {
        get;
        set;
    }
    List<IReward> GetRewards();
    /// <summary>
    /// A task binds rewards to one event; CompareIEvent checks an incoming event against it, and
    /// ReachTask fires on completion.
    /// </summary>
    void InitTask(List<IReward> aRewards, IEvent aTaskEvent, string description, string taskName);
    void ReachTask();
    void CompareIEvent(IEvent aTaskEvent);
    IEvent GetEvent();
}
