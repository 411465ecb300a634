/// <summary>
/// Supplies horizontal steering and throttle input as floats for movement code.
/// </summary>
public interface IController
{
    float GetMoveHorizontal();
    float GetMoveThrottle();
}
