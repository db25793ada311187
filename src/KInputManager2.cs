using System;
using UnityEngine;

/// <summary>
/// 输入: keys (a d w s, arrows) and swipes become a DirectionInput for the current move mode;
/// a held drag gives its horizontal move in screen widths
/// </summary>
public class KInputManager2 : MonoBehaviour
{
	public enum DirectionInput
	{
		None,
		Left,
		Right,
		Up,
		Down,
	}
	
	public event Action<DirectionInput> onDirection;
	public event Action<float> onMove;
	
	bool _down;
	Vector3 _start;
	Vector3 _last;
	
	void Update()
	{
		DirectionInput dir = DirectionInput.None;
		if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.LeftArrow))
			dir = DirectionInput.Left;
		else if (Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.RightArrow))
			dir = DirectionInput.Right;
		else if (Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.UpArrow))
			dir = DirectionInput.Up;
		else if (Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.DownArrow))
			dir = DirectionInput.Down;
		if (Input.GetMouseButton(0))
		{
			if (!_down)
				_start = Input.mousePosition;
			else if (onMove != null)
				onMove((Input.mousePosition.x - _last.x) / Screen.width);
			_down = true;
			_last = Input.mousePosition;
		}
		else if (_down)
		{
			_down = false;
			Vector3 d = _last - _start;
			if (d.magnitude > Screen.width * 0.05f)
				dir = Mathf.Abs(d.x) > Mathf.Abs(d.y) ? (d.x < 0 ? DirectionInput.Left : DirectionInput.Right) : (d.y > 0 ? DirectionInput.Up : DirectionInput.Down);
		}
		if (dir != DirectionInput.None && !KIMove.pauseCtrl && onDirection != null)
			onDirection(dir);
	}
}
