using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// 资源缓存：按路径从 Resources 加载并缓存
/// </summary>
public class MHResourceCache
{
	private Hashtable mCache = new Hashtable();
	private static MHResourceCache mInstance = null;
	public static MHResourceCache getInstance {
		get {
			if (mInstance == null) mInstance = new MHResourceCache();
			return mInstance;
		}
	}
	//--------------------------------------------------------------------------------------
	private UnityEngine.Object loadCached(string _path, Type _type) {
		string key = _type.Name + ":" + _path;
		UnityEngine.Object obj = mCache[key] as UnityEngine.Object;
		if (obj == null) {
			obj = Resources.Load(_path, _type);
			if (obj != null) mCache[key] = obj;
		}
		return obj;
	}
	// 文本资源的内容，没有时为 null
	public string readToString(string _path) {
		TextAsset asset = Resources.Load(_path, typeof(TextAsset)) as TextAsset;
		return asset == null ? null : asset.text;
	}
	public UnityEngine.Object load(string _path) {
		return loadCached(_path, typeof(GameObject));
	}
	public UnityEngine.Object objects(string _path) {
		return loadCached(_path, typeof(GameObject));
	}
	// 图集名（不含路径）
	public UIAtlas atlas(string _name) {
		return loadCached(MHConstant.mUI_ATLAS_PREFAB_PATH + _name, typeof(UIAtlas)) as UIAtlas;
	}
}
