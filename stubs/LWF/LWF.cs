// Stand-in for LWF (the Flash-movie player plug-in): Load reads the movie's resource (a missing one
// is a blank movie), calls its callbacks, and when the movie ends, at the next frame, fires the
// handlers added with AddEventHandler.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LWF
{
	public class Data
	{
		public readonly byte[] bytes;
		public Data(byte[] bytes) { this.bytes = bytes; }
	}
	public class Movie { }
	public class Button { }
}

public class LWFObject : MonoBehaviour
{
	readonly List<Action<LWF.Movie, LWF.Button>> mHandlers = new List<Action<LWF.Movie, LWF.Button>>();
	LWF.Movie mMovie;
	bool mEnded;

	public bool Load(string path, string texturePrefix, string fontPrefix, float zOffset, float zRate, int renderQueueOffset,
		Camera renderCamera, Camera inputCamera, bool autoUpdate, bool useAdditionalColor, Func<LWF.Data, bool> dataCallback,
		Action<LWFObject> loadCallback, Action<LWFObject> destroyCallback, Func<string, byte[]> dataLoader,
		Func<string, Texture2D> textureLoader, Action<Texture2D> textureUnloader)
	{
		byte[] bytes = dataLoader != null ? dataLoader(path) : (Resources.Load(path, typeof(TextAsset)) as TextAsset)?.bytes;
		LWF.Data data = new LWF.Data(bytes ?? new byte[0]);
		if (dataCallback != null && !dataCallback(data)) return false;
		mMovie = new LWF.Movie();
		mEnded = false;
		Debug.Log("LWF " + path);
		if (loadCallback != null) loadCallback(this);
		return true;
	}

	public void AddEventHandler(string eventName, Action<LWF.Movie, LWF.Button> handler, Action<int> resultHandler)
	{
		mHandlers.Add(handler);
		if (resultHandler != null) resultHandler(mHandlers.Count);
	}

	void Update()
	{
		if (mMovie == null || mEnded) return;
		mEnded = true;
		foreach (Action<LWF.Movie, LWF.Button> h in mHandlers.ToArray()) h(mMovie, null);
	}
}
