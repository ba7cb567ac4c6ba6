/// <summary>
/// 第 10 步（翅膀）的引导，按小步显示面板，同 Tutorial_2
/// </summary>
public class Tutorial_4 : Tutorial_2
{
}
