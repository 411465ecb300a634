/*
 * Holds a GameEvent and an event type beside an animation-finished callback.
 */
using UnityEngine;
using VacuumShaders.CurvedWorld;

public class AnimationEvent : MonoBehaviour
{
    public GameEvent<IEventType> GameEvent;
    public IEventType eventType;

    /// <summary>
    /// 动画结束回调
    /// </summary>
    public void OnFinishAnimation()
    {
        
    }
}
