/*
 * Base for timed power-ups. Subclasses override Activate, Deactivate and Update, where false means
 * finished; this base only logs and never finishes.
 */
using UnityEngine;

/// <summary>
/// 消耗品基类：类型名和数值，激活、取消和每帧更新（返回 false 表示已结束）
/// </summary>
public class BaseConsumable
{
	public string Type { get; set; }
	public float Value { get; set; }

	public BaseConsumable()
	{
	}

	public virtual void Activate()
	{
		Debug.Log("Consumable " + Type + " on (" + Value + ")");
	}

	public virtual void Deactivate()
	{
		Debug.Log("Consumable " + Type + " off");
	}

	public virtual bool Update()
	{
		return true;
	}
}
