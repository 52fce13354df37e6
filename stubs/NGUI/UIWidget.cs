// Replacement for NGUI's UIWidget, written for this project from its callers: UISpriteNumber derives
// from it (OnFill, material, mainTexture, color, pivot, panel, mChanged, RemoveFromPanel). Nothing is
// drawn; when a widget changed, its geometry is refilled once a frame (LateUpdate) through OnFill,
// as NGUI's panel does.
using UnityEngine;

public class UIWidget : UIRect
{
	public enum Pivot
	{
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight,
	}

	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected Pivot mPivot = Pivot.Center;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	[SerializeField] protected int mDepth;

	// The panel drawing this widget (found or created when the widget is enabled).
	[System.NonSerialized] public UIPanel panel;
	// Set when the geometry must be refilled.
	[System.NonSerialized] public bool mChanged = true;

	// Geometry of the last fill (what would be drawn).
	[System.NonSerialized] internal BetterList<Vector3> mVerts = new BetterList<Vector3>();
	[System.NonSerialized] internal BetterList<Vector2> mUVs = new BetterList<Vector2>();
	[System.NonSerialized] internal BetterList<Color32> mCols = new BetterList<Color32>();

	public Color color
	{
		get { return mColor; }
		set { if (mColor != value) { mColor = value; mChanged = true; } }
	}

	public float alpha
	{
		get { return mColor.a; }
		set { Color c = mColor; c.a = value; color = c; }
	}

	public Pivot pivot { get { return mPivot; } }

	public Vector2 pivotOffset { get { return NGUIMath.GetPivotOffset(pivot); } }

	public int width
	{
		get { return mWidth; }
		set { if (mWidth != value) { mWidth = value; mChanged = true; } }
	}

	public int height
	{
		get { return mHeight; }
		set { if (mHeight != value) { mHeight = value; mChanged = true; } }
	}

	public int depth
	{
		get { return mDepth; }
		set { if (mDepth != value) { mDepth = value; mChanged = true; } }
	}

	public virtual Material material { get { return null; } }

	public virtual Texture mainTexture
	{
		get
		{
			Material mat = material;
			return mat != null ? mat.mainTexture : null;
		}
		set { throw new System.NotImplementedException(GetType() + " has no mainTexture setter"); }
	}

	// Fills the vertices (4 per quad), their uvs and colours; nothing by default.
	public virtual void OnFill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols) { }

	protected virtual void OnEnable()
	{
		CreatePanel();
		mChanged = true;
	}

	protected virtual void OnDisable()
	{
		RemoveFromPanel();
	}

	public UIPanel CreatePanel()
	{
		if (panel == null && gameObject.activeInHierarchy)
		{
			panel = UIPanel.Find(transform);
			if (panel != null && !panel.widgets.Contains(this)) panel.widgets.Add(this);
		}
		return panel;
	}

	public void RemoveFromPanel()
	{
		if (panel != null)
		{
			panel.widgets.Remove(this);
			panel = null;
		}
	}

	protected void LateUpdate()
	{
		if (!mChanged) return;
		if (CreatePanel() == null) return;
		mChanged = false;
		mVerts.Clear();
		mUVs.Clear();
		mCols.Clear();
		OnFill(mVerts, mUVs, mCols);
	}

	// Alpha as seen on screen: the widget's times its panel's.
	public float finalAlpha
	{
		get { return mColor.a * (panel != null ? panel.finalAlpha : 1f); }
	}

	// Appended to a widget's description when it cannot be seen for its alpha.
	protected string Visibility()
	{
		return finalAlpha <= 0.001f ? " (transparent)" : "";
	}
}
