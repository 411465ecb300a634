/*
 * Hands out progress tasks of three kinds. Each kind has a goal that rises every time a task of
 * that kind is handed out. LoadTask builds the task and its single reward, gives it the kind's
 * current goal, then raises the stored goal by that kind's step. ResetConfig puts all three goals
 * back to their starting values. A task adds up matching events through CompareIEvent and mirrors
 * its progress on UI_Game.current's task pads. Once progress reaches the goal, ReachTask fires
 * each reward and then reports the task to Manager_Game.
 */
using System.Collections.Generic;
using UnityEngine;

public class Config_Task
{
    static Config_Task _instance;
    /// <summary>
    /// Creates the shared instance on the first call and returns that same object on every later
    /// call.
    /// </summary>
    public static Config_Task Instance()
    {
        if (_instance == null)
        {
            _instance = new Config_Task();
        }
        return _instance;
    }
    public Config_Task() { }

    /// <summary>
    /// Goal for the next block task. It starts at GameDefine.Primary_Event_Block and grows by
    /// Step_Event_Block with each block task loaded.
    /// </summary>
    Event_Total_Block blockEvent = new Event_Total_Block(GameDefine.Primary_Event_Block);
    /// <summary>
    /// blockEvent is a struct field of this class, so assigning EventValue here changes the stored
    /// goal in place. TermType is fixed by the struct type, so the number is the only thing that
    /// needs copying.
    /// </summary>
    Event_Total_Block BlockEvent { get => blockEvent; set { if (blockEvent.EventValue != value.EventValue) { blockEvent.EventValue = value.EventValue; } } }
    Event_Total_Score scoreEvent = new Event_Total_Score(GameDefine.Primary_Event_Score);
    Event_Total_Score ScoreEvent { get => scoreEvent; set { if (scoreEvent.EventValue != value.EventValue) { scoreEvent.EventValue = value.EventValue; } } }
    Event_Total_Sugar sugarEvent = new Event_Total_Sugar(GameDefine.Primary_Event_Sugar);
    Event_Total_Sugar SugarEvent { get => sugarEvent; set { if (sugarEvent.EventValue != value.EventValue) { sugarEvent.EventValue = value.EventValue; } } }

    //查询读取配置
    public ITask LoadTask(IEventType eventType)
    {
        // A fresh list per call, so no two tasks share a reward list.
        List<IReward> rewards = new List<IReward>();
        switch (eventType)
        {
            case IEventType.Event_Total_Block:
                {
                    ITask iTask = new Task_Total_Block();
                    IReward reward = new Reward_Total_Block();
                    rewards.Add(reward);
                    // BlockEvent is a struct, so passing it as IEvent boxes a copy. The increment
                    // on the next line raises only the stored goal for the next block task; this
                    // task's goal stays as it was.
                    iTask.InitTask(rewards, BlockEvent, "Event_Total_Block", "Event_Total_Block");
                    // Successive block tasks get Primary, then Primary + Step, then Primary +
                    // 2×Step, and so on until ResetConfig runs.
                    BlockEvent = new Event_Total_Block(BlockEvent.EventValue + GameDefine.Step_Event_Block);
                    return iTask; 
                }              
            case IEventType.Event_Total_Score:
                {
                    ITask iTask = new Task_Total_Score();
                    IReward reward = new Reward_Total_Score();
                    rewards.Add(reward);
                    iTask.InitTask(rewards, ScoreEvent, "Event_Total_Score", "Event_Total_Score");
                    ScoreEvent = new Event_Total_Score(ScoreEvent.EventValue + GameDefine.Step_Event_Score);
                    return iTask;
                }
            case IEventType.Event_Total_Sugar:
                {
                    ITask iTask = new Task_Total_Sugar();
                    IReward reward = new Reward_TotalSugar();
                    rewards.Add(reward);
                    iTask.InitTask(rewards, SugarEvent, "Event_Total_Sugar", "Event_Total_Sugar");
                    SugarEvent = new Event_Total_Sugar(SugarEvent.EventValue + GameDefine.Step_Event_Sugar);
                    return iTask; 
                }
            // Any other IEventType gets no task and LoadTask returns null, so callers must check
            // the result.
            default:
                break;
        }
        return null;
    }

    /// <summary>
    /// The next LoadTask of each kind starts again from the primary goal. Tasks already handed out
    /// keep their own boxed copies of their goals.
    /// </summary>
    public void ResetConfig()
    {
        blockEvent = new Event_Total_Block(GameDefine.Primary_Event_Block);
        scoreEvent = new Event_Total_Score(GameDefine.Primary_Event_Score);
        sugarEvent = new Event_Total_Sugar(GameDefine.Primary_Event_Sugar);
    }
}

/// <summary>
/// Carries a number tagged with a fixed TermType. It serves both as a task's goal and as a progress
/// increment passed to CompareIEvent, which only accepts increments whose tag matches the task's.
/// </summary>
internal struct Event_Total_Block : IEvent
{
    int eventValue;
    /// <summary>
    /// Chaining to this() zeroes the field first, so the property setter can run inside a struct
    /// constructor.
    /// </summary>
    public Event_Total_Block(int eventValue) : this()
    {
        EventValue = eventValue;
    }

    public IEventType TermType => IEventType.Event_Total_Block;

    public int EventValue { get => eventValue; set { if (eventValue != value) eventValue = value; } }
}

/// <summary>
/// Same shape as Event_Total_Block, tagged as a score event. Event_Total_Sugar below follows the
/// same pattern for sugar.
/// </summary>
public struct Event_Total_Score : IEvent
{
    int eventValue;
    public Event_Total_Score(int eventValue) : this()
    {
        EventValue = eventValue;
    }

    public IEventType TermType => IEventType.Event_Total_Score;

    public int EventValue { get => eventValue; set { if (eventValue != value) eventValue = value; } }
}

public struct Event_Total_Sugar : IEvent
{
    int eventValue;
    public Event_Total_Sugar(int eventValue) : this()
    {
        EventValue = eventValue;
    }

    public IEventType TermType => IEventType.Event_Total_Sugar;

    public int EventValue { get => eventValue; set { if (eventValue != value) eventValue = value; } }
}


/// <summary>
/// Holds a reward's name, value and description; each subclass decides through ReachedReward what
/// happens when its task completes.
/// </summary>
public abstract class AReward_Daily : IReward
{
    private int rewardValue;
    private string description;
    private string rewardName;
    public string RewardName { get => rewardName; set { if (rewardName != value) rewardName = value; } }
    public int Value { get => rewardValue; set => rewardValue = value; }
    public string Description { get => description; set => description = value; }

    public abstract void ReachedReward();

    /// <summary>
    /// Sets all three fields in one call. LoadTask does not call it, so rewards it creates keep
    /// default name, value and description.
    /// </summary>
    public void InitRewardData(string aRewardName, int aRewardValue, string aDescription)
    {
        RewardName = aRewardName;
        Value = aRewardValue;
        Description = aDescription;
    }
}

/// <summary>
/// Each of the three reward classes passes itself to Manager_Game.Instance.OnReachedProperty; they
/// differ only in their type.
/// </summary>
public class Reward_Total_Block : AReward_Daily
{
    public Reward_Total_Block() { }
    public override void ReachedReward()
    {
        Manager_Game.Instance.OnReachedProperty(this);
    }

}
public class Reward_Total_Score : AReward_Daily
{
    public Reward_Total_Score() { }
    public override void ReachedReward()
    {
        Manager_Game.Instance.OnReachedProperty(this);
    }
}
public class Reward_TotalSugar : AReward_Daily
{
    public Reward_TotalSugar() { }
    public override void ReachedReward()
    {
        Manager_Game.Instance.OnReachedProperty(this);
    }
}

/// <summary>
/// Base for tasks. taskEvent holds the goal and nowEvent holds the progress so far, which each
/// subclass resets to zero when initialized.
/// </summary>
public abstract class ATask_Daily : ITask
{
    private List<IReward> rewards;
    internal IEvent nowEvent;
    internal IEvent taskEvent;
    private string description;
    private string taskName;
    public string Description { get => description; set { if (description != value) description = value; } }
    public string TaskName { get => taskName; set { if (taskName != value) taskName = value; } }

    /// <summary>
    /// Stores the caller's list by reference, so later changes to that list also change which
    /// rewards this task fires.
    /// </summary>
    public virtual void InitTask(List<IReward> aRewards, IEvent aEvent, string aDescription, string aTaskName)
    {
        Description = aDescription;
        rewards = aRewards;
        taskEvent = aEvent;
        taskName = aTaskName;
    }

    public List<IReward> GetRewards()
    {
        return rewards;
    }
    /// <summary>
    /// InitTask must run first, otherwise rewards is null and the foreach throws. Rewards fire in
    /// list order, and only then is the task reported through OnFinishTask.
    /// </summary>
    public void ReachTask()
    {
        Debug.Log("完成任务类型" + taskEvent.TermType + "值" + taskEvent.EventValue);
        List<IReward> rewards = GetRewards();
        foreach (IReward reward in rewards)
        {
            reward.ReachedReward();
        }

        Manager_Game.Instance.OnFinishTask(this);
    }

    public IEvent GetEvent()
    {
        return taskEvent;
    }

    public abstract void CompareIEvent(IEvent aTaskEvent);
}

public class Task_Total_Block : ATask_Daily
{
    public Task_Total_Block() { }

    /// <summary>
    /// Progress restarts at zero and the pad at index (int)TermType shows "0/goal". This needs
    /// UI_Game.current to be set, which happens in UI_Game.Awake.
    /// </summary>
    public override void InitTask(List<IReward> aRewards, IEvent aEvent, string aDescription, string aTaskName)
    {
        base.InitTask(aRewards, aEvent, aDescription, aTaskName);
        nowEvent = new Event_Total_Block(0);
        UI_Game.current.UpdateTaskUI((int)taskEvent.TermType, nowEvent.EventValue, taskEvent.EventValue);
        Debug.Log("初始化任务,,,类型:" + taskEvent.TermType + "当前" + nowEvent.EventValue + "总值" + taskEvent.EventValue);
    }

    /// <summary>
    /// Example: with a goal of 30 and progress of 25, an incoming block event of 10 makes the
    /// progress 35. Since 35 ≥ 30, the pad shows 35/30 and ReachTask runs. Events of another
    /// TermType are ignored.
    /// </summary>
    public override void CompareIEvent(IEvent aTaskEvent)
    {
        if (taskEvent.TermType == aTaskEvent.TermType)
        {
            // Builds a new struct holding the old progress plus the increment, then stores it,
            // boxed, in nowEvent.
            nowEvent = new Event_Total_Block(nowEvent.EventValue + aTaskEvent.EventValue);
            Debug.Log("数据进行比较,,,类型:" + taskEvent.TermType + "当前" + nowEvent.EventValue + "总值" + taskEvent.EventValue);
            UI_Game.current.UpdateTaskUI((int)taskEvent.TermType, nowEvent.EventValue, taskEvent.EventValue);
            // This check is not guarded against a goal already met, so every later matching event
            // calls ReachTask again and grants the rewards again.
            if (nowEvent.EventValue >= taskEvent.EventValue)
            {
                Debug.Log("完成任务,,,类型:" + taskEvent.TermType + "完成任务");
                ReachTask();
            }
        }
    }
}
public class Task_Total_Score : ATask_Daily
{
    public Task_Total_Score() { }

    /// <summary>
    /// Same as Task_Total_Block.InitTask, with score progress and no log line.
    /// </summary>
    public override void InitTask(List<IReward> aRewards, IEvent aEvent, string aDescription, string aTaskName)
    {
        base.InitTask(aRewards, aEvent, aDescription, aTaskName);
        nowEvent = new Event_Total_Score(0);
        UI_Game.current.UpdateTaskUI((int)taskEvent.TermType, nowEvent.EventValue, taskEvent.EventValue);
        Debug.Log("初始化任务,,,类型:" + taskEvent.TermType + "当前" + nowEvent.EventValue + "总值" + taskEvent.EventValue);
    }

    /// <summary>
    /// Adds matching score events to the progress and calls ReachTask once the sum reaches the
    /// goal, as the block task does.
    /// </summary>
    public override void CompareIEvent(IEvent aTaskEvent)
    {
        if (taskEvent.TermType == aTaskEvent.TermType)
        {
            nowEvent = new Event_Total_Score(nowEvent.EventValue + aTaskEvent.EventValue);
            UI_Game.current.UpdateTaskUI((int)taskEvent.TermType, nowEvent.EventValue, taskEvent.EventValue);
            if (nowEvent.EventValue >= taskEvent.EventValue)
            {
                ReachTask();
            }
        }
    }
}
public class Task_Total_Sugar : ATask_Daily
{
    public Task_Total_Sugar() { }

    /// <summary>
    /// Same as Task_Total_Block.InitTask, with sugar progress and no log line.
    /// </summary>
    public override void InitTask(List<IReward> aRewards, IEvent aEvent, string aDescription, string aTaskName)
    {
        base.InitTask(aRewards, aEvent, aDescription, aTaskName);
        nowEvent = new Event_Total_Sugar(0);
        UI_Game.current.UpdateTaskUI((int)taskEvent.TermType, nowEvent.EventValue, taskEvent.EventValue);
        Debug.Log("初始化任务,,,类型:" + taskEvent.TermType + "当前" + nowEvent.EventValue + "总值" + taskEvent.EventValue);
    }

    /// <summary>
    /// Adds matching sugar events to the progress and calls ReachTask once the sum reaches the
    /// goal, as the block task does.
    /// </summary>
    public override void CompareIEvent(IEvent aTaskEvent)
    {
        if (taskEvent.TermType == aTaskEvent.TermType)
        {
            nowEvent = new Event_Total_Sugar(nowEvent.EventValue + aTaskEvent.EventValue);
            UI_Game.current.UpdateTaskUI((int)taskEvent.TermType, nowEvent.EventValue, taskEvent.EventValue);
            if (nowEvent.EventValue >= taskEvent.EventValue)
            {
                ReachTask();
            }
        }
    }
}
