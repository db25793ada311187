using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 跑道: the points its KTrackParams shape gives from the child control points
/// </summary>
public class KTrack : MonoBehaviour
{
	public enum Index
	{
		None,
	}
	
	public enum Token
	{
		None,
	}
	
	Vector3[] _points;
	
	public Vector3[] points
	{
		get
		{
			if (_points == null)
				_points = Build();
			return _points;
		}
	}
	
	Vector3[] Build()
	{
		KTrackParams p = GetComponent<KTrackParams>();
		Vector3[] c = new Vector3[transform.childCount];
		for (int i = 0; i < c.Length; i++)
			c[i] = transform.GetChild(i).position;
		List<Vector3> r = new List<Vector3>();
		if (p is KTrackParamsBezier)
			Sample(r, c, ((KTrackParamsBezier)p).subdivision, false);
		else if (p is KTrackParamsCubic)
			for (int i = 0; i + 3 < c.Length; i += 3)
				Sample(r, new Vector3[]{c[i], c[i + 1], c[i + 2], c[i + 3]}, ((KTrackParamsCubic)p).subdivision, false);
		else if (p is KTrackParamsSpline)
			for (int i = 0; i + 1 < c.Length; i++)
				Sample(r, new Vector3[]{c[Mathf.Max(i - 1, 0)], c[i], c[i + 1], c[Mathf.Min(i + 2, c.Length - 1)]}, 10, true);
		else
			r.AddRange(c);
		return r.ToArray();
	}
	
	/// <summary>
	/// Bezier (de Casteljau) or Catmull-Rom samples, the first point skipped where it joins the last one
	/// </summary>
	static void Sample(List<Vector3> r, Vector3[] c, int subdivision, bool spline)
	{
		for (int s = r.Count == 0 ? 0 : 1; s <= subdivision; s++)
		{
			float t = (float)s / subdivision;
			if (spline)
			{
				r.Add(((c[1] * 2) + (c[2] - c[0]) * t + (c[0] * 2 - c[1] * 5 + c[2] * 4 - c[3]) * t * t + (c[1] * 3 - c[0] - c[2] * 3 + c[3]) * t * t * t) * 0.5f);
				continue;
			}
			Vector3[] q = (Vector3[])c.Clone();
			for (int k = q.Length - 1; k > 0; k--)
				for (int i = 0; i < k; i++)
					q[i] = Vector3.Lerp(q[i], q[i + 1], t);
			r.Add(q[0]);
		}
	}
	
	/// <summary>
	/// 下一条跑道: in a next piece of this track's piece, the track of the same index (or its first)
	/// </summary>
	public KTrack Next(Index index)
	{
		KPieceParams piece = transform.parent == null ? null : transform.parent.GetComponent<KPieceParams>();
		if (piece == null || piece.nextParamsArray == null)
			return null;
		foreach (KPieceParams.NextParams next in piece.nextParamsArray)
		{
			if (next.pieceParamsArray == null || next.pieceParamsArray.Length == 0)
				continue;
			KTrack[] tracks = next.pieceParamsArray[Random.Range(0, next.pieceParamsArray.Length)].GetComponentsInChildren<KTrack>();
			foreach (KTrack track in tracks)
				if (track.GetComponent<KTrackParams>().trackIndex == index)
					return track;
			return tracks.Length > 0 ? tracks[0] : null;
		}
		return null;
	}
}
