/// <summary>
/// Types of reward given out.
/// </summary>
public enum AwardType // 奖励类型
{
    Dollar = 0, // 现金
}
