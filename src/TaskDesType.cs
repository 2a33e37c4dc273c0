/// <summary>
/// The kinds of mission objective.
/// </summary>
public enum TaskDesType
{
    SaveTeammateTask,    //救人
    KillMonsterTask,    //杀怪
    EnterFinishRegionTask  //进入终点
}
