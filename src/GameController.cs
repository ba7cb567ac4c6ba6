using System.Collections.Generic;
using UnityEngine;
using com.cysato.game.balala3d.protoc;

/// <summary>
/// 游戏控制
/// </summary>
public class GameController : MonoBehaviour
{
	public static GameController SharedInstance = null;

	// 最近一次服务器回复的消息头
	public object mHeader;
	// 登录回复的用户信息
	public UserCommand mUserCommand;

	// 待发的请求，一次发一个
	private Queue<HttpRequest> mHttpRequests = new Queue<HttpRequest>();
	private HttpRequest mCurrentRequest;

	void Awake()
	{
		SharedInstance = this;
	}

	void Update()
	{
		updateHttpRequest();
	}

	public void addHttpRequest(HttpRequest _httpRequest)
	{
		mHttpRequests.Enqueue(_httpRequest);
	}

	void updateHttpRequest()
	{
		if (mCurrentRequest != null)
		{
			if (!mCurrentRequest.isDone())
			{
				return;
			}
			HttpRequest done = mCurrentRequest;
			mCurrentRequest = null;
			done.receive();
		}
		if (mHttpRequests.Count > 0)
		{
			mCurrentRequest = mHttpRequests.Dequeue();
			mCurrentRequest.send();
		}
	}
}
