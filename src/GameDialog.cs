/// <summary>
/// 游戏对话框
/// </summary>
public class GameDialog : MHGameObject
{
}
