using System;
using UnityEngine;

/// <summary>
/// 角色控制器
/// </summary>
public class kMoveController : MonoBehaviour
{
	/// <summary>
	/// 重力加速度
	/// </summary>
	public float gravity = 2.0f;
	public float speed = 2.0f;
	public float speedMax = 2.5f;
	public float ySpeed;
	
	[HideInInspector]
	public KTrack kTrackCur;
	
	/// <summary>
	/// 转向
	/// </summary>
	[HideInInspector]
	public int way;
	
	protected int _pCount;
	protected int _pIndex;
	protected float moveLineLength;
	protected float _overstep;
	
	[HideInInspector]
	public Transform transformHelper;
	
	/// <summary>
	/// 限定角色的Y最小值
	/// </summary>
	[HideInInspector]
	public float yMin = 0;
	[HideInInspector]
	public float yPoint = 0;
	
	/// <summary>
	/// 射线检测长度
	/// </summary>
	private float rayLength;
	   
	/// <summary>
 	/// 射线被检测到时
 	/// </summary>
	[HideInInspector]
	public RaycastHit raycaseHit;
	public RaycastHit raycaseHitTop;
	
	/// <summary>
	/// Track position copied with kTrackCur when cloning.
	/// </summary>
	public KTrack.Index curTrackIndex;
	
	/// <summary>
	/// 玩家起始的Y坐标
	/// 常见于锁定玩家的Y坐标
	/// 也应该约定成从track取起始位置
	/// 目前认为没必深入意义探究了
	/// 重力下落后自然换复到这个高度
	/// </summary>
	public float startY = 0;
 	/// <summary>
	/// gradient为斜度-1到1之间，正值为向上，负值为向下
 	/// 坡度值（爬坡）
	/// </summary>
	[HideInInspector]
	public float gradient;		
	/// <summary>
 	/// 上坡的时候
 	/// 每次UPDATE从决定上坡的条件后，需要多少速度
 	/// 这个是优化上坡的，为小于1的值
 	/// </summary>
	public float slopeSpeed = 0.1f;
 	/// <summary>
 	/// 如果爬坡的角度高度这个值
 	/// 则不爬坡跳到下一条线上
	/// 接上参数 上坡的时候(kMoveController.slopeSpeed)当ySpeed大于这个参数值时为上坡
 	/// 平滑速度小于哪个参数值时加快落地速度
 	/// 如果不加快落地速度则转到下一条线上，否则将提前落地
 	/// 这样会在下坡时得到坡度优势
 	/// 这个坡度最大是12,这个值为最大值的间接与1之间的数
 	/// 与参数 滑行下坡最快速度(kPlayerControl.fastGroundSpeed)的关系 
 	/// 与参数 最快速落地的下坡度(kMoveController.slopeMaxValid)的关系
 	/// </summary>
	public float slopeMaxValid = 12;
 	/// <summary>
 	/// 可跳起最高时平滑速度
 	/// </summary>
	[HideInInspector]
	public float jumpHighMax;
	
	/// <summary>
	/// Static layer masks shared by all controllers for ground ray checks.
	/// </summary>
	public static LayerMask maskTerr;
	public static LayerMask maskTerrHidden;
	
	/// <summary>
	/// Start of the current line, its horizontal direction; the lateral way offset is across it.
	/// </summary>
	Vector3 _wayPos;
	Vector3 _dir = Vector3.right;
	
	void Start()
	{
	}
	
	public virtual void FixedUpdate()
	{
	}

	private static float layYMin = 0;
	
	public virtual void Update()
	{
		// 限定Y最小值
		Vector3 p = transform.position;
		if (p.y < yMin)
		{
			p.y = yMin;
			transform.position = p;
			ySpeed = 0;
		}
	}
	
	public void StartWay()
	{
		rayLength = deltaH * 2;
		_overstep = 0;
		_pIndex = -1;
		_wayPos = transform.position;
		NextLine();
		Vector3 p = _wayPos;
		p.y = startY;
		transform.position = p;
		_lastX = p.x;
		_lastYPoint = yPoint = startY;
		ySpeed = 0;
	}
	
	public virtual void NextTrack()
	{
		_pIndex = 0;
		_pCount = kTrackCur == null ? 0 : kTrackCur.points.Length;
		if (kTrackCur != null)
			curTrackIndex = kTrackCur.GetComponent<KTrackParams>().trackIndex;
	}
		

	public void Move()
	{
		_overstep += Mathf.Min(speed, speedMax) * Time.deltaTime;
		while (_overstep > moveLineLength)
		{
			_overstep -= moveLineLength;
			NextLine();
		}
		Vector3 p = _wayPos + _dir * _overstep + new Vector3(_dir.z, 0, -_dir.x) * KIMove.offset;
		p.y = transform.position.y + ySpeed * Time.deltaTime;
		transform.position = p;
	}

	float _lastX, _lastYPoint;
	
	/// <summary>
	/// 坡度计算
	/// </summary>
	public void CalculateGroundDir()
	{
		float x = transform.position.x;
		if (x != _lastX)
			gradient = (yPoint - _lastYPoint) / Mathf.Abs(x - _lastX);
		_lastX = x;
		_lastYPoint = yPoint;
	}
	
	/// <summary>
	/// 下一段: the next line of the track; at its end the next track, with none straight along x
	/// </summary>
	public void NextLine()
	{
		if (kTrackCur != null && ++_pIndex >= _pCount - 1)
		{
			_wayPos = kTrackCur.points[_pCount - 1];
			kTrackCur = kTrackCur.Next(curTrackIndex);
			NextTrack();
		}
		if (kTrackCur == null || _pCount < 2)
		{
			_dir = Vector3.right;
			moveLineLength = float.MaxValue;
			return;
		}
		_wayPos = kTrackCur.points[_pIndex];
		_dir = kTrackCur.points[_pIndex + 1] - _wayPos;
		_dir.y = 0;
		moveLineLength = _dir.magnitude;
		_dir = _dir.normalized;
	}
	
	//检测普通障碍
	public void CheckGround(bool checkHidden = false)
	{
		Vector3 p = transform.position;
		getGround = Physics.Raycast(p + Vector3.up * deltaH, Vector3.down, out raycaseHit, rayLength + Mathf.Max(0, -ySpeed * Time.deltaTime), checkHidden ? maskTerr | maskTerrHidden : (int)maskTerr);
		// 没有地面时回到startY
		yPoint = Mathf.Max(getGround ? raycaseHit.point.y : startY, yMin);
		if (p.y <= yPoint)
		{
			p.y = yPoint;
			transform.position = p;
			if (ySpeed < 0)
				ySpeed = 0;
		}
	}
	
	public void CheckTop()
	{
		if (ySpeed > 0 && Physics.Raycast(transform.position, Vector3.up, out raycaseHitTop, deltaH * 2 + ySpeed * Time.deltaTime, maskTerr))
			ySpeed = 0;
	}
	
	/// <summary>
	/// Static height step shared by every controller.
	/// </summary>
	private static float deltaH = 0.45f;
	
	/// <summary>
	/// 被检测到是true
	/// 与Ray的距离要大于过渡2单位，如果大于就从新给值
	/// </summary>
	private static bool getGround = false;
}
