/*
 * Lays out one row per task under this object, each named by its task id. A row found by that name
 * is reused; otherwise one is created with a label, a TaskTableItem and a "State" sprite child.
 * Rows sit 100 units apart by list position, so the third task is at y = -200. Rows for tasks that
 * have left the list stay as they are.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 任务列表：每个任务一行（名称、进度和状态），行以任务编号命名，刷新时重用
/// </summary>
public class TaskTableView : MHGameObject
{
	protected void showItems(List<GameTask> _tasks)
	{
		for (int i = 0; i < _tasks.Count; i++)
		{
			TaskInfo _info = _tasks[i].mTaskInfo;
			Transform _row = getTransform.Find(_info.mId);
			if (_row == null)
			{
				_row = new GameObject(_info.mId).transform;
				_row.parent = getTransform;
				_row.gameObject.AddComponent<UILabel>();
				_row.gameObject.AddComponent<TaskTableItem>();
				GameObject _state = new GameObject("State");
				_state.transform.parent = _row;
				_state.AddComponent<UISprite>();
			}
			_row.localPosition = new Vector3(0, -100 * i, 0);
			_row.GetComponent<TaskTableItem>().mTaskInfo = _info;
			_row.GetComponent<TaskTableItem>().updateView();
		}
	}
}
