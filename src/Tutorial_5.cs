/// <summary>
/// 第 11 步（评级之后）的引导，按小步显示面板，同 Tutorial_2
/// </summary>
public class Tutorial_5 : Tutorial_2
{
}
