/*
 * Builds interface objects under a parent: addChild makes an empty object named after T, parents
 * it, copies the parent's layer and then adds T; Instantiate clones a resource loaded through
 * MHResourceCache.
 */
using UnityEngine;

/// <summary>
/// 创建和挂接界面物体
/// </summary>
public class MHWidget : MonoBehaviour
{
	// 新建一个带 T 组件的子物体
	public static T addChild<T>(GameObject _parent) where T : Component
	{
		GameObject obj = new GameObject(typeof(T).Name);
		addChildWithPrefab(_parent, obj);
		return obj.AddComponent<T>();
	}

	// 加载预设（经资源缓存）并实例化
	public static GameObject Instantiate(string _path)
	{
		// The cast gives null when the loaded asset is not a GameObject.
		return Instantiate(MHResourceCache.getInstance.load(_path)) as GameObject;
	}

	// 把实例挂到父物体下，保留它自己的局部位置
	public static void addChildWithPrefab(GameObject _parent, GameObject _child)
	{
		_child.transform.parent = _parent.transform;
		_child.layer = _parent.layer;
	}
}
