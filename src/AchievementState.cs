namespace ETHotfix
{
    /// <summary>
    /// The progress states of an achievement, in order.
    /// </summary>
    public enum AchievementState
    {
        AchiIn,       //进行中
        AchiFinished,    //已完成
        AchiGet,        //已领取
    }
}
