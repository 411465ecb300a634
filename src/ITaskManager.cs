/*
 * Adds, removes and lists tasks, and updates them from an incoming event.
 */
using System.Collections.Generic;

/// <summary>
/// 任务管理器接口
/// </summary>
public interface ITaskManager
{
    void AddTask(ITask task);

    void RemoveTask(ITask task);

    void UpdateManagerTask(IEvent aTaskEvent);

    List<ITask> GetTaskList();
}
