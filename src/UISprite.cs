using UnityEngine;

/// <summary>
/// Widget that draws one named sprite from an atlas; ExecuteInEditMode makes its callbacks run in
/// the editor as well as in play mode.
/// </summary>
[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/NGUI Sprite")]
public class UISprite : UIWidget
{
	/// <summary>
	/// Type of the fill - used when the sprite is set to 'fill'.
	/// </summary>

	public enum FillDirection
	{
		Horizontal,
		Vertical,
		Radial90,
		Radial180,
		Radial360,
	}

	/// <summary>
	/// Sprite flipping options.
	/// </summary>

	public enum Flip
	{
		/// <summary>
		/// No flipping, default.
		/// </summary>

		Nothing,

		/// <summary>
		/// Flip the sprite horizontally.
		/// </summary>

		Horizontally,

		/// <summary>
		/// Flip the sprite vertically.
		/// </summary>

		Vertically,

		/// <summary>
		/// Flip the sprite in both directions.
		/// </summary>

		Both,
	}

	/// <summary>
	/// The way sprites are drawn.
	/// </summary>

	public enum Type
	{
		/// <summary>
		/// Simple is the default - it's fast and works with everything. Best results at 100% scale.
		/// </summary>

		Simple,

		/// <summary>
		/// Sliced sprites can stretch and compress. Best results at 100+ scale.
		/// </summary>

		Sliced,

		/// <summary>
		/// Tiled sprites repeat themselves rather than stretch.
		/// </summary>

		Tiled,
		
		/// <summary>
		/// Filled sprites fill their area with some advanced behaviours
		/// </summary>
		
		Filled,
		
		/// <summary>
		/// Advanced method of drawing a sprite, used when importing sprites from a texture atlas.
		/// </summary>
		
		Advanced,
	}

	/// <summary>
	/// Advanced sprite control type.
	/// </summary>
	
	public enum AdvancedType
	{
		Invisible,
		Sliced,
		Tiled,
	}

	[SerializeField][HideInInspector] UIAtlas		mAtlas;
	[HideInInspector][SerializeField] string		mSpriteName;
	[HideInInspector][SerializeField] Type			mType			= Type.Simple;
	/// <summary>
	/// Used when the sprite is set to fill; the default is a full 360 degree radial fill.
	/// </summary>
	[HideInInspector][SerializeField] FillDirection mFillDirection	= FillDirection.Radial360;
	/// <summary>
	/// Range only limits the inspector slider; values assigned from code are not clamped by it.
	/// </summary>
	[HideInInspector][SerializeField][Range(0f, 1f)] float mFillAmount = 1.0f;
	[HideInInspector][SerializeField] bool mInvert = false;
	[SerializeField][HideInInspector] Flip mFlip = Flip.Nothing;
	[SerializeField][HideInInspector] bool mFillCenter = true;

	/// <summary>
	/// NonSerialized, so it is not saved with the scene and starts null after loading until set
	/// again.
	/// </summary>
	[System.NonSerialized] protected UISpriteData mSprite;
	/// <summary>
	/// Inner and outer UV rects start as the whole texture, 0 to 1 on both axes.
	/// </summary>
	protected Rect mInnerUV = new Rect( 0f, 0f, 1f, 1f );
	protected Rect mOuterUV = new Rect( 0f, 0f, 1f, 1f );

	bool mSpriteSet = false;

	/// <summary>
	/// Sprite type used for drawing.
	/// </summary>

	public virtual Type type
	{
		set
		{
			mType = value;
			MarkAsChanged();
		}
	}

	/// <summary>
	/// Sprite flip setting.
	/// </summary>

	public Flip flip
	{
		set
		{
			mFlip = value;
			MarkAsChanged();
		}
	}

	/// <summary>
	/// Atlas used by the sprite.
	/// </summary>

	public UIAtlas atlas
	{
		set
		{
			mAtlas = value;
			mSprite = null;
			mSpriteSet = false;
			MarkAsChanged();
		}
	}

	/// <summary>
	/// Name of the sprite you wish to display.
	/// </summary>

	public string spriteName
	{
		set
		{
			mSpriteName = value;
			mSprite = null;
			mSpriteSet = false;
			MarkAsChanged();
		}
	}

	/// <summary>
	/// Whether the center part of the sprite will be filled or not. Turn it off if you want only to borders to show up.
	/// </summary>

	[System.Obsolete("Use 'centerType' instead")]
	public bool fillCenter
	{
		set
		{
			mFillCenter = value;
			MarkAsChanged();
		}
	}

	/// <summary>
	/// Direction in which the Sliced or Tiled sprites will be filled.
	/// </summary>

	public FillDirection fillDirection
	{
		set
		{
			mFillDirection = value;
			MarkAsChanged();
		}
	}

	/// <summary>
	/// Amount of the sprite to fill. Only works with FillType.Sliced, FillType.Tiled and FillType.Radial.
	/// </summary>

	public float fillAmount
	{
		set
		{
			mFillAmount = Mathf.Clamp01(value);
			MarkAsChanged();
		}
	}
	
	/// <summary>
	/// Whether the filled sprite will be inverted.
	/// </summary>
	
	public bool invert
	{
		set
		{
			mInvert = value;
			MarkAsChanged();
		}
	}
	
	/// <summary>
	/// Per-region drawing for the Advanced type: the center and each edge take Invisible, Sliced or
	/// Tiled independently, and all default to Sliced.
	/// </summary>
	public AdvancedType centerType = AdvancedType.Sliced;
	public AdvancedType leftType = AdvancedType.Sliced;
	public AdvancedType rightType = AdvancedType.Sliced;
	public AdvancedType bottomType = AdvancedType.Sliced;
	public AdvancedType topType = AdvancedType.Sliced;
	
	protected void SetAtlasSprite (UISpriteData sp)
	{
		MarkAsChanged();
		mSpriteSet = true;
		mSprite = sp;
		if (sp == null) return;
		mSpriteName = sp.name;

		// Sprite pixels count from the texture's top-left; UVs from its bottom-left.
		float w = mAtlas.texture.width, h = mAtlas.texture.height;
		mOuterUV = new Rect(sp.x / w, 1f - (sp.y + sp.height) / h, sp.width / w, sp.height / h);
		mInnerUV = new Rect((sp.x + sp.borderLeft) / w, 1f - (sp.y + sp.height - sp.borderBottom) / h,
			(sp.width - sp.borderLeft - sp.borderRight) / w, (sp.height - sp.borderBottom - sp.borderTop) / h);
	}
	

	/// <summary>
	/// Resize the widget to make it pixel-perfect.
	/// </summary>

	override public void MakePixelPerfect ()
	{
		if (mSprite == null) return;
		width = mSprite.width;
		height = mSprite.height;
		MarkAsChanged();
	}

	/// <summary>
	/// Virtual Start() functionality for derived classes.
	/// </summary>

	override protected void OnInit()
	{
		if (mAtlas != null) SetAtlasSprite(mAtlas.GetSprite(mSpriteName));
	}

	override protected void OnUpdate ()
	{
		if (!mSpriteSet && mAtlas != null) SetAtlasSprite(mAtlas.GetSprite(mSpriteName));
	}

	/// <summary>
	/// Actual sprite fill method gets handled differently based on the non-advanced different modes.
	/// </summary>

	public override void OnFill (BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols)
	{
		if (mSprite == null) return;

		switch (mType)
		{
			case Type.Simple: SimpleFill(verts, uvs, cols); break;
			case Type.Sliced: SlicedFill(verts, uvs, cols); break;
			case Type.Tiled: TiledFill(verts, uvs, cols); break;
			case Type.Filled: FilledFill(verts, uvs, cols); break;
			case Type.Advanced: AdvancedFill(verts, uvs, cols); break;
		}
	}

	/// <summary>
	/// Simple filling -- just one quad.
	/// </summary>

	protected void SimpleFill (BetterList<Vector3> verts,
		BetterList<Vector2> uvs, BetterList<Color32> cols)
	{
		Rect d = drawRect;
		FillBuffers(d.xMin, d.xMax, d.yMin, d.yMax, mOuterUV.xMin, mOuterUV.xMax, mOuterUV.yMin, mOuterUV.yMax, color, verts, uvs, cols);
	}

	/// <summary>
	/// Sliced or Tiled fill.
	/// </summary>

	protected void SlicedFill (BetterList<Vector3> verts,
		BetterList<Vector2> uvs, BetterList<Color32> cols)
	{
		AdvancedType s = AdvancedType.Sliced;
		Slice(verts, uvs, cols, mFillCenter ? s : AdvancedType.Invisible, s, s, s, s);
	}

	/// <summary>
	/// Tiled fill.
	/// </summary>

	protected void TiledFill (BetterList<Vector3> verts,
		BetterList<Vector2> uvs, BetterList<Color32> cols)
	{
		Rect d = drawRect;
		Tile(d.xMin, d.xMax, d.yMin, d.yMax, mInnerUV.xMin, mInnerUV.xMax, mInnerUV.yMin, mInnerUV.yMax,
			mSprite.width - mSprite.borderLeft - mSprite.borderRight, mSprite.height - mSprite.borderBottom - mSprite.borderTop, verts, uvs, cols);
	}

	/// <summary>
	/// Repeats the uv rect, tw by th units a tile, over the area; the last row and column are cut.
	/// </summary>

	void Tile (float x0, float x1, float y0, float y1, float u0, float u1, float v0, float v1, float tw, float th,
		BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols)
	{
		if (tw <= 0f || th <= 0f) return;

		for (float y = y0; y < y1; y += th)
		{
			float ye = Mathf.Min(y + th, y1);
			for (float x = x0; x < x1; x += tw)
			{
				float xe = Mathf.Min(x + tw, x1);
				FillBuffers(x, xe, y, ye, u0, u0 + (u1 - u0) * (xe - x) / tw, v0, v0 + (v1 - v0) * (ye - y) / th, color, verts, uvs, cols);
			}
		}
	}

	/// <summary>
	/// Nine regions from the sprite's borders, each drawn as its type says; a corner is drawn unless a side beside it is invisible.
	/// </summary>

	void Slice (BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols,
		AdvancedType center, AdvancedType left, AdvancedType right, AdvancedType bottom, AdvancedType top)
	{
		Rect d = drawRect;
		UISpriteData sp = mSprite;
		float[] x = { d.xMin, d.xMin + sp.borderLeft, d.xMax - sp.borderRight, d.xMax };
		float[] y = { d.yMin, d.yMin + sp.borderBottom, d.yMax - sp.borderTop, d.yMax };
		float[] u = { mOuterUV.xMin, mInnerUV.xMin, mInnerUV.xMax, mOuterUV.xMax };
		float[] v = { mOuterUV.yMin, mInnerUV.yMin, mInnerUV.yMax, mOuterUV.yMax };
		float[] w = { sp.borderLeft, sp.width - sp.borderLeft - sp.borderRight, sp.borderRight };
		float[] h = { sp.borderBottom, sp.height - sp.borderBottom - sp.borderTop, sp.borderTop };

		for (int i = 0; i < 3; ++i)
		{
			for (int j = 0; j < 3; ++j)
			{
				AdvancedType side = i == 0 ? left : right, end = j == 0 ? bottom : top;
				AdvancedType t = i == 1 ? (j == 1 ? center : end) : j == 1 ? side
					: side == AdvancedType.Invisible || end == AdvancedType.Invisible ? AdvancedType.Invisible : AdvancedType.Sliced;

				if (t == AdvancedType.Sliced)
					FillBuffers(x[i], x[i + 1], y[j], y[j + 1], u[i], u[i + 1], v[j], v[j + 1], color, verts, uvs, cols);
				else if (t == AdvancedType.Tiled)
					Tile(x[i], x[i + 1], y[j], y[j + 1], u[i], u[i + 1], v[j], v[j + 1], w[i], h[j], verts, uvs, cols);
			}
		}
	}

	/// <summary>
	/// Filled fill.
	/// </summary>

	protected void FilledFill (BetterList<Vector3> verts,
		BetterList<Vector2> uvs, BetterList<Color32> cols)
	{
		Rect d = drawRect, o = mOuterUV;
		// One quad over the part (x0..x1, y0..y1) of the sprite, in 0..1 of its size.
		System.Action<float, float, float, float> quad = (x0, x1, y0, y1) => FillBuffers(
			Mathf.Lerp(d.xMin, d.xMax, x0), Mathf.Lerp(d.xMin, d.xMax, x1), Mathf.Lerp(d.yMin, d.yMax, y0), Mathf.Lerp(d.yMin, d.yMax, y1),
			Mathf.Lerp(o.xMin, o.xMax, x0), Mathf.Lerp(o.xMin, o.xMax, x1), Mathf.Lerp(o.yMin, o.yMax, y0), Mathf.Lerp(o.yMin, o.yMax, y1),
			color, verts, uvs, cols);
		float f = mFillAmount;

		if (mFillDirection == FillDirection.Horizontal)
		{
			if (mInvert) quad(1f - f, 1f, 0f, 1f); else quad(0f, f, 0f, 1f);
			return;
		}
		if (mFillDirection == FillDirection.Vertical)
		{
			if (mInvert) quad(0f, 1f, 1f - f, 1f); else quad(0f, 1f, 0f, f);
			return;
		}

		// Radial: clockwise from the left (180) or the top (90, 360), in quarters swept around their corner at the pivot.
		int n = mFillDirection == FillDirection.Radial90 ? 1 : mFillDirection == FillDirection.Radial180 ? 2 : 4;

		for (int k = 0; k < n; ++k)
		{
			float a = Mathf.Clamp01(f * n - k);
			if (a <= 0f) break;
			int i = mInvert ? n - 1 - k : k;
			int corner = n == 4 ? i : (n == 2 && i == 0 ? 3 : 0);
			bool fromY = (n == 2 ? i == 1 : i % 2 == 0) != mInvert;
			float hx = n == 1 ? 0f : 0.5f, hy = n == 4 ? 0.5f : 0f;
			bool right = corner < 2, up = corner == 0 || corner == 3;
			quad(right ? hx : 0f, right ? 1f : 1f - hx, up ? hy : 0f, up ? 1f : 1f - hy);

			Vector2[] xy = new Vector2[4];
			RadialCut(xy, Mathf.Cos(a * Mathf.PI * 0.5f), Mathf.Sin(a * Mathf.PI * 0.5f), fromY, corner);
			int s = verts.size - 4;
			Vector3 p0 = verts[s], p2 = verts[s + 2];
			Vector2 t0 = uvs[s], t2 = uvs[s + 2];
			for (int c = 0; c < 4; ++c)
			{
				verts[s + c] = new Vector3(Mathf.Lerp(p0.x, p2.x, xy[c].x), Mathf.Lerp(p0.y, p2.y, xy[c].y), 0f);
				uvs[s + c] = new Vector2(Mathf.Lerp(t0.x, t2.x, xy[c].x), Mathf.Lerp(t0.y, t2.y, xy[c].y));
			}
		}
	}

	/// <summary>
	/// Radial cut used for radial filled sprites.
	/// </summary>

	static void RadialCut (Vector2[] xy, float cos, float sin, bool invert, int corner)
	{
		// The part of the unit square swept around (0,0) from its x edge by the angle (cos, sin)...
		xy[0] = new Vector2(0f, 0f);
		xy[1] = new Vector2(1f, 0f);
		xy[2] = sin <= cos ? new Vector2(1f, sin / cos) : new Vector2(1f, 1f);
		xy[3] = sin <= cos ? xy[2] : new Vector2(cos / sin, 1f);

		// ...swept from the y edge when inverted, and turned so that (0,0) is the given corner (0 bottom-left, clockwise).
		for (int i = 0; i < 4; ++i)
		{
			Vector2 p = invert ? new Vector2(xy[i].y, xy[i].x) : xy[i];
			xy[i] = new Vector2(corner == 2 || corner == 3 ? 1f - p.x : p.x, corner == 1 || corner == 2 ? 1f - p.y : p.y);
		}
	}
	
	/// <summary>
	/// Advanced fill feature. Slice specific areas individually instead of a a single rectangle.
	/// </summary>
	
	protected void AdvancedFill (BetterList<Vector3> verts,
		BetterList<Vector2> uvs, BetterList<Color32> cols)
	{
		Slice(verts, uvs, cols, centerType, leftType, rightType, bottomType, topType);
	}
	
	private void FillBuffers (
		float v0x, float v1x, float v0y, float v1y,
		float u0x, float u1x, float u0y, float u1y,
		Color col,
		BetterList<Vector3> verts,
		BetterList<Vector2> uvs,
		BetterList<Color32> cols)
	{
		// Flipping mirrors the uvs inside the sprite's rect.
		if (mFlip == Flip.Horizontally || mFlip == Flip.Both)
		{
			float m = mOuterUV.xMin + mOuterUV.xMax;
			u0x = m - u0x;
			u1x = m - u1x;
		}
		if (mFlip == Flip.Vertically || mFlip == Flip.Both)
		{
			float m = mOuterUV.yMin + mOuterUV.yMax;
			u0y = m - u0y;
			u1y = m - u1y;
		}

		// Corners bottom-left, top-left, top-right, bottom-right.
		verts.Add(new Vector3(v0x, v0y, 0f));
		verts.Add(new Vector3(v0x, v1y, 0f));
		verts.Add(new Vector3(v1x, v1y, 0f));
		verts.Add(new Vector3(v1x, v0y, 0f));
		uvs.Add(new Vector2(u0x, u0y));
		uvs.Add(new Vector2(u0x, u1y));
		uvs.Add(new Vector2(u1x, u1y));
		uvs.Add(new Vector2(u1x, u0y));
		for (int i = 0; i < 4; ++i) cols.Add(col);
	}
}
