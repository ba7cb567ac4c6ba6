/// <summary>
/// 新手引导的步骤（bll_tutorial_index 的值）和每步里的小步
/// </summary>
public class Tutorial
{
	public enum TutorialStep
	{
		/// <summary>
		/// Later members count up from 7, so Step11 equals 11.
		/// </summary>
		Step7 = 7,
		Step8,
		Step9,
		Step10,
		Step11,
	}

	/// <summary>
	/// These members start at 0.
	/// </summary>
	public enum TutorialItemStep
	{
		ItemStep0,
		ItemStep1,
		ItemStep2,
	}
}
