using UnityEngine;

/// <summary>
/// 日志输出
/// </summary>
public class MHDebug
{
	public static void LogError(object message) { Debug.LogError(message); }
}
