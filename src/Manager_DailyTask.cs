/*
 * Keeps the active task list in one lazily created shared instance. Tasks are registered once each
 * and placed at the front of the list. Each incoming event is offered to every registered task
 * through CompareIEvent.
 */
using System.Collections.Generic;
using UnityEngine;

public class Manager_DailyTask : ITaskManager
{
    private static Manager_DailyTask _instance;

    List<ITask> TaskList = new List<ITask>();

    public static Manager_DailyTask Instance()
    {
        if (_instance == null)
        {
            _instance = new Manager_DailyTask();
        }
        return _instance;
    }

    public void AddTask(ITask task)
    {
        // Contains uses the task's equality, so registering the same task again is ignored. New
        // tasks go to index 0, so the newest task comes first.
        if (!TaskList.Contains(task))
        {
            TaskList.Insert(0, task);
            Debug.Log("注册任务：TaskList" + TaskList.Count + " " + task.TaskName + "  " + task.Description);
        }
    }


    public void RemoveTask(ITask task)
    {
        Debug.Log("移除任务：" + task.TaskName + "  " + task.Description);
        // Removing a task that is not registered only logs.
        if (TaskList.Contains(task))
        {
            TaskList.Remove(task);
        }
        Debug.Log(TaskList.Count + "----------------");
    }

    public void UpdateManagerTask(IEvent aTaskEvent)
    {
        Debug.Log(Time.time + "更新事件类型:" + aTaskEvent.TermType + " 值：" + aTaskEvent.EventValue);

        // Walks the list by index and hands the event to each task, which decides for itself
        // whether it advances.
        for (int i = 0; i < TaskList.Count; i++)
        {
            TaskList[i].CompareIEvent(aTaskEvent);
        }

    }

    public List<ITask> GetTaskList()
    {
        // Returns the live list, not a copy; callers that change it change the manager's state.
        return TaskList;
    }

    public void Clear()
    {
        if (TaskList != null)
        {
            TaskList.Clear();
        }
    }

}
