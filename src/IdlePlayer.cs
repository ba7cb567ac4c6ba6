using UnityEngine;

/// <summary>
/// 大厅里待机的角色，翅膀挂在 mWingRoot 下
/// </summary>
public class IdlePlayer : MonoBehaviour
{
	public GameObject mWingRoot;
}
