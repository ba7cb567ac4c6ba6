using UnityEngine;

/// <summary>
/// 居中翻页的滚动视图：排列 grid 下的子物体，并把当前页移到中间
/// </summary>
public class MHCenterScrollView : MonoBehaviour
{
	public Transform mGrid;
	public Vector3 mCellSize = new Vector3(0, -100, 0);     //相邻两项的间距
	public int mCurrentPageIndex = 0;

	public void RefreshCenterScrollView()
	{
		if (mGrid == null)
		{
			return;
		}
		int index = 0;
		foreach (Transform child in mGrid)
		{
			if (child.gameObject.activeSelf)
			{
				child.localPosition = mCellSize * index;
				index++;
			}
		}
		mCurrentPageIndex = Mathf.Clamp(mCurrentPageIndex, 0, Mathf.Max(index - 1, 0));
		mGrid.localPosition = -mCellSize * mCurrentPageIndex;
	}
}
