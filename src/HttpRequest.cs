/// <summary>
/// 一个发往服务器的请求；GameController 一次发一个
/// </summary>
public abstract class HttpRequest
{
	public delegate void SendEvent();
	public delegate void ReceiveEvent(object _object);

	protected SendEvent mSendEvent;
	protected ReceiveEvent mReceiveEvent;

	// 重新发送（网络错误界面的重试）
	public void sendEvent()
	{
		mSendEvent();
	}

	public abstract void send();
	public abstract bool isDone();
	// 交给接收方，或者打开网络错误界面
	public abstract void receive();
}
