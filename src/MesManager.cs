/*
 * TaskEventArgs carries task data, and MesManager.Check passes it to every checkEvent handler with
 * the manager as sender.
 */
using System;

public class TaskEventArgs : EventArgs
{
    public int taskID;
    public string ItemName;
    public int isFinish;
    public int Amount;
    public string Type;
    public string AwardTypeID;
    public int Award;
    public string Describe;
}
/// <summary>
/// 信息管理
/// </summary>
public class MesManager : MonoSingletion<MesManager>
{
    public event EventHandler<TaskEventArgs> checkEvent;

    public void Check(TaskEventArgs  e)
    {
        // The event is invoked with no null guard, so at least one handler must subscribe before
        // Check is called.
        checkEvent(this,e);
    }
}
