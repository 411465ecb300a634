/// <summary>
/// 道具类型
/// </summary>
public enum PropType
{
    /// <summary>
    /// Item kinds; none marks the absence of an item.
    /// </summary>
    block,
    sugar,
    none,
    star,
}
