/// <summary>
/// 事件侦听接口
/// </summary>
public interface IEvent
{
    /// <summary>
    /// Progress counter for a task; TermType tells which running total it tracks.
    /// </summary>
    int EventValue
    {
        get;
        set;
    }
    IEventType TermType
    {
        get;
    }

}
/// <summary>
/// Each kind is a running total: score, opened boxes, or sugar collected.
/// </summary>
public enum IEventType
{
    /// <summary>
    /// 总分事件
    /// </summary>
    Event_Total_Score,
    /// <summary>
    /// 总砸开箱子数事件
    /// </summary>
    Event_Total_Block,
    /// <summary>
    /// 总得糖数量事件
    /// </summary>
    Event_Total_Sugar
}
