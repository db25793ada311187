// Stand-in for NGUI's UIWidget, BetterList and UIEventListener: a widget refills its geometry when marked changed.
using System;
using UnityEngine;

public class BetterList<T>
{
	public T[] buffer = new T[8];
	public int size;
	public T this[int i] { get { return buffer[i]; } set { buffer[i] = value; } }
	public void Add(T item)
	{
		if (size == buffer.Length) Array.Resize(ref buffer, size * 2);
		buffer[size++] = item;
	}
	public void Clear() { size = 0; }
}

public class UIWidget : MonoBehaviour
{
	public int width = 100, height = 100;
	Color mColor = Color.white;
	public Color color { get { return mColor; } set { mColor = value; MarkAsChanged(); } }
	public float alpha { get { return mColor.a; } set { mColor.a = value; MarkAsChanged(); } }
	public BetterList<Vector3> verts = new BetterList<Vector3>();
	public BetterList<Vector2> uvs = new BetterList<Vector2>();
	public BetterList<Color32> cols = new BetterList<Color32>();
	bool mChanged = true;

	// Drawn area in local space, centred on the widget.
	public Rect drawRect { get { return new Rect(-width * 0.5f, -height * 0.5f, width, height); } }

	public void MarkAsChanged() { mChanged = true; }
	public virtual void MakePixelPerfect() { }
	protected virtual void OnInit() { }
	protected virtual void OnUpdate() { }
	public virtual void OnFill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols) { }

	void Start() { OnInit(); }

	void Update()
	{
		OnUpdate();
		if (!mChanged) return;
		mChanged = false;
		verts.Clear(); uvs.Clear(); cols.Clear();
		OnFill(verts, uvs, cols);
	}
}

// A click (as NGUI's event system delivers it with OnClick) runs onClick.
public class UIEventListener : MonoBehaviour
{
	public Action<GameObject> onClick;

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener l = go.GetComponent<UIEventListener>();
		return l != null ? l : go.AddComponent<UIEventListener>();
	}

	public void OnClick() { if (onClick != null) onClick(gameObject); }
}
