/*
 * Keeps one spinning sprite per request key, replacing any earlier one with the same key, and
 * turns them all each frame.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 网络请求的旋转等待图标，每个请求号一个
/// </summary>
public class RotateLoadingControl : MonoBehaviour
{
	private static RotateLoadingControl mInstance;
	private Dictionary<int, GameObject> mLoadingDic = new Dictionary<int, GameObject>();

	public static RotateLoadingControl getInstance
	{
		get
		{
			if (mInstance == null)
			{
				// AddComponent runs Awake, which already sets mInstance; the object survives scene
				// loads.
				mInstance = new GameObject("RotateLoadingControl").AddComponent<RotateLoadingControl>();
				DontDestroyOnLoad(mInstance.gameObject);
			}
			return mInstance;
		}
	}

	void Awake()
	{
		mInstance = this;
	}

	public void addWithKey(GameObject _parent, int _key, Vector3 _pos)
	{
		removeWithKey(_key);
		UISprite sprite = MHWidget.addChild<UISprite>(_parent);
		sprite.name = "RotateLoading";
		sprite.spriteName = "loading";
		sprite.transform.localPosition = _pos;
		mLoadingDic[_key] = sprite.gameObject;
	}

	public void removeWithKey(int _key)
	{
		GameObject obj;
		if (mLoadingDic.TryGetValue(_key, out obj))
		{
			mLoadingDic.Remove(_key);
			Destroy(obj);
		}
	}

	void Update()
	{
		foreach (GameObject obj in mLoadingDic.Values)
		{
			// A sprite destroyed with its parent stays in the dictionary but compares equal to
			// null.
			if (obj != null)
			{
				// Minus 360 degrees per unscaled second is one full turn per second, still
				// spinning while Time.timeScale is zero.
				obj.transform.Rotate(0, 0, -360 * Time.unscaledDeltaTime);
			}
		}
	}
}
