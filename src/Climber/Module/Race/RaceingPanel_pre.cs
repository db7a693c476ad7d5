/// <summary>
/// 机器中的比赛界面(新手引导中引用，没有调用其成员)
/// </summary>
public class RaceingPanel_pre : ViewBase
{
}
