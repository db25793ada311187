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
		}
	}

	/// <summary>
	/// Sprite flip setting.
	/// </summary>

	public Flip flip
	{
		set
		{

		}
	}

	/// <summary>
	/// Atlas used by the sprite.
	/// </summary>

	public UIAtlas atlas
	{
		set
		{
		}
	}

	/// <summary>
	/// Name of the sprite you wish to display.
	/// </summary>

	public string spriteName
	{
		set
		{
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
		}
	}

	/// <summary>
	/// Direction in which the Sliced or Tiled sprites will be filled.
	/// </summary>

	public FillDirection fillDirection
	{
		set
		{
		}
	}

	/// <summary>
	/// Amount of the sprite to fill. Only works with FillType.Sliced, FillType.Tiled and FillType.Radial.
	/// </summary>

	public float fillAmount
	{
		set
		{
		}
	}
	
	/// <summary>
	/// Whether the filled sprite will be inverted.
	/// </summary>
	
	public bool invert
	{
		set
		{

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
	}
	

	/// <summary>
	/// Resize the widget to make it pixel-perfect.
	/// </summary>

	override public void MakePixelPerfect ()
	{
	}

	/// <summary>
	/// Virtual Start() functionality for derived classes.
	/// </summary>

	override protected void OnInit()
	{
	}

	override protected void OnUpdate ()
	{
	}

	/// <summary>
	/// Actual sprite fill method gets handled differently based on the non-advanced different modes.
	/// </summary>

	public override void OnFill (BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols)
	{
	}

	/// <summary>
	/// Simple filling -- just one quad.
	/// </summary>

	protected void SimpleFill (BetterList<Vector3> verts,
		BetterList<Vector2> uvs, BetterList<Color32> cols)
	{
	}

	/// <summary>
	/// Sliced or Tiled fill.
	/// </summary>

	protected void SlicedFill (BetterList<Vector3> verts,
		BetterList<Vector2> uvs, BetterList<Color32> cols)
	{
	}

	/// <summary>
	/// Tiled fill.
	/// </summary>

	protected void TiledFill (BetterList<Vector3> verts,
		BetterList<Vector2> uvs, BetterList<Color32> cols)
	{
	}

	/// <summary>
	/// Filled fill.
	/// </summary>

	protected void FilledFill (BetterList<Vector3> verts,
		BetterList<Vector2> uvs, BetterList<Color32> cols)
	{
	}

	/// <summary>
	/// Radial cut used for radial filled sprites.
	/// </summary>

	static void RadialCut (Vector2[] xy, float cos, float sin, bool invert, int corner)
	{
	}
	
	/// <summary>
	/// Advanced fill feature. Slice specific areas individually instead of a a single rectangle.
	/// </summary>
	
	protected void AdvancedFill (BetterList<Vector3> verts,
		BetterList<Vector2> uvs, BetterList<Color32> cols)
	{
	}
	
	private void FillBuffers (
		float v0x, float v1x, float v0y, float v1y,
		float u0x, float u1x, float u0y, float u1y,
		Color col,
		BetterList<Vector3> verts,
		BetterList<Vector2> uvs,
		BetterList<Color32> cols)
	{
	}
}
