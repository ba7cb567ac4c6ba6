using System.Collections.Generic;
using UnityEngine;
using com.cysato.game.balala3d.protoc;

/// <summary>
/// 以 protobuf 收发的请求：POST 数据和命令号，回复解码为 TResp
/// </summary>
public class HttpRequestPro<TReq, TResp> : HttpRequest
{
	private byte[] mData;
	private string mUrl;
	private int mCommandId;
	private WWW mWWW;

	public HttpRequestPro(byte[] _data, MonoBehaviour _owner, SendEvent _sendEvent, ReceiveEvent _receiveEvent, string _url, int _commandId, bool _flag, TReq _request)
	{
		mData = _data;
		mSendEvent = _sendEvent;
		mReceiveEvent = _receiveEvent;
		mUrl = _url;
		mCommandId = _commandId;
	}

	public override void send()
	{
		mWWW = new WWW(mUrl, mData, new Dictionary<string, string> { { "Command-Id", mCommandId.ToString() } });
	}

	public override bool isDone()
	{
		return mWWW.isDone;
	}

	public override void receive()
	{
		if (mWWW.error != null)
		{
			MHDebug.LogError("request " + mCommandId + " failed: " + mWWW.error);
			if (MHUIManager.mSharedInstance != null)
			{
				MHUIManager.mSharedInstance.showNetWorkErrorView(true, this);
			}
			return;
		}
		ResponseCommand response = MHTool.protobufDecode<ResponseCommand>(mWWW.bytes);
		GameController.SharedInstance.mHeader = response.header;
		if (response.userCommand != null)
		{
			GameController.SharedInstance.mUserCommand = response.userCommand;
		}
		mReceiveEvent(MHTool.protobufDecode<TResp>(response.data ?? new byte[0]));
	}
}
