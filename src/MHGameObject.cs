using UnityEngine;
using System.Collections;

/// <summary>
/// 所有界面和技能的基类
/// </summary>
public class MHGameObject : MonoBehaviour
{
	private Transform mTransform;
	public Transform getTransform
	{
		get
		{
			if (mTransform == null)
				mTransform = transform;
			return mTransform;
		}
	}
}
