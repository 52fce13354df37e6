/*
 * Draws a number as a row of atlas sprites, with one quad per character and the sprite looked up
 * by the character itself. Setting number or numberf formats the value into mText, with or without
 * group separators. It also raises the change flags and copies the text at once through
 * ProcessText. When the widget is filled, OnFill reads processedText, sets the static NGUIText
 * alignment from the pivot, and hands off to Print. Print appends four vertices, UVs and colors
 * per glyph to the shared lists, then shifts only its own vertices by the pivot offset.
 */
using System;
using UnityEngine;

[AddComponentMenu("NGUI/UI/UISpriteNumber")]
[ExecuteInEditMode]
public class UISpriteNumber : UIWidget
{
    /// <summary>
    /// Source of the glyph sprites; while it is null, OnFill draws nothing.
    /// </summary>
    [SerializeField]
	[HideInInspector]
    private UIAtlas mAtlas;
    private string mText = "245";
    private Rect mInnerUV = new Rect();
    private Rect mOuterUV = new Rect();
    private Vector2 mCalculatedSize = Vector2.zero;
    /// <summary>
    /// Starts true so that the first read of processedText runs ProcessText.
    /// </summary>
    private bool mShouldBeProcessed = true;
    /// <summary>
    /// Overwritten for each character in Print and cleared when the atlas changes.
    /// </summary>
    private UISpriteData mSprite;
    [HideInInspector, SerializeField]
    private int mSpacing;
    [SerializeField, HideInInspector]
    private bool mComma;
    private int mNumber = 245;
    private float mNumberf = 245;

    string mProcessedText;
    int mLabelWidth;
    int mLabelHeight;

    /// <summary>
    /// Only stores the spacing and does not raise the change flags.
    /// </summary>
    public int mChangeSpacing
    {
        set { mSpacing = value ; }
        get { return mSpacing    ; }

    }

    bool isValid
    {
        get
        {
            return mAtlas != null;
        }
    }

    /// <summary>
    /// Setting true also raises the inherited mChanged, while setting false clears only the local
    /// flag.
    /// </summary>
    bool hasChanged
    {
        set
        {
            if (value)
            {
                mChanged = true;
                mShouldBeProcessed = true;
            }
            else
            {
                mShouldBeProcessed = false;
            }
        }

        get
        {
            return mShouldBeProcessed;
        }
    }

    /// <summary>
    /// Lazy: reprocesses only when the local flag is raised, and ProcessText clears that flag.
    /// </summary>
    public string processedText
    {
        get
        {
            if (hasChanged)
            {
                ProcessText();
            }
            return mProcessedText;
        }
    }

    public UIAtlas atlas
    {
        set
        {
            // Only a different atlas detaches the widget and drops the cached sprite, but every
            // assignment rebuilds all of the panel's draw calls.
            if (mAtlas != value)
            {
                RemoveFromPanel();
                mAtlas = value;
                mSprite = null;
            }
            panel.RebuildAllDrawCalls();
        }

        get
        {
            return mAtlas;
        }
    }

	public int number
	{
		set
		{
			if (mNumber != value)
			{
                mNumber = value;
                if (mComma)
                {
                    // Zero needs its own case because the custom "#,###" format renders 0 as an
                    // empty string.
                    if (value == 0)
                    {
                        mText = "0";
                    }
                    else
                    {
                        // 1234 becomes "1,234" and is left-padded to seven characters as "
                        // 1,234"; the separator follows the current culture, and the spaces take
                        // width only if the atlas has a sprite named by a space.
                        mText = string.Format("{0:#,###}", value).PadLeft(7);
                    }
                }
                else 
                {
                    mText = string.Format("{0}", value);
                }
				hasChanged = true;
				// Copies the text and clears the local flag at once, leaving the inherited
				// mChanged raised.
				ProcessText();
			}
		}
		get
		{
			return mNumber;
		}
	}

	public float numberf
	{
		set
		{
			if (mNumberf != value)
			{
                mNumberf = value;
                if (mComma)
                {
                    // For 1234.56, N1 gives "1,234.6" and F1 gives "1234.6".
                    mText = string.Format("{0:N1}", value);
                }
                else
                {
                    mText = string.Format("{0:F1}", value);
                }
                hasChanged = true;
                ProcessText();
			}
		}
		get
		{
			return mNumberf;
		}
	}


    public override Material material
    {
        get
        {
            return ( mAtlas != null ? mAtlas.spriteMaterial : null);
        }
    }
    
    public override Texture mainTexture
    {
        get
        {
            Material mat = material;
            return (mat != null) ? mat.mainTexture : null;
        }
        set
        {
            throw new NotImplementedException(GetType() + " has no mainTexture setter");
        }
    }
    protected override void OnStart()
    {
    }

    public override string Describe() { return "number " + processedText; }

    
    /// <summary>
    /// Forces the next read of processedText to recopy mText and marks the widget for rebuild.
    /// </summary>
    public void ReDraw()
    {
        hasChanged = true;
    }

    public override void OnFill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols)
    {
        if (!isValid)
        {
            return;
        }



        Color colF = color;
        colF.a = panel.finalAlpha;
        string txt = processedText;

        UpdateNGUIText();

        Print(txt, verts, uvs, cols);



    }

    public void Print(string text, BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols)
    {
	
        if (!string.IsNullOrEmpty(text))
        {
            Texture texture = mainTexture;
			
			// Marks where this widget's vertices begin in the shared list, so the pivot shift
			// below touches only them.
			int orgVertsSize = verts.size;
			
			
            if (!isValid)
            {
                Debug.LogError("Attempting to print using an invalid SpriteNumber");
                return;
            }

            int x = 0;
            int y = 0;

            Vector3 p0 = Vector3.zero;
            Vector3 p1 = Vector3.zero;

            Vector2 u0 = Vector2.zero;
            Vector2 u1 = Vector2.zero;

            int ic = text.Length;

            if (texture != null)
            {
                for (int i = 0; i < ic; i++)
                {
                    char ch = text[i];
                    // Each character names its sprite, so '7' looks up "7"; characters with no
                    // sprite are skipped and add no advance.
                    mSprite = atlas.GetSprite(ch.ToString());
                    if (mSprite == null)
                    {
                        continue;
                    }
                    mOuterUV.Set(mSprite.x, mSprite.y, mSprite.width, mSprite.height);
                    mInnerUV.Set(mSprite.x + mSprite.borderLeft, mSprite.y + mSprite.borderTop, 
                        mSprite.width - mSprite.borderLeft - mSprite.borderRight, mSprite.height - mSprite.borderBottom - mSprite.borderTop);

					// Converts pixel rects into 0..1 texture coordinates.
					mOuterUV = NGUIMath.ConvertToTexCoords(mOuterUV, texture.width, texture.height);
					mInnerUV = NGUIMath.ConvertToTexCoords(mInnerUV, texture.width, texture.height);

                    Vector2 uv0 = new Vector2(mOuterUV.xMin, mOuterUV.yMin);
                    Vector2 uv1 = new Vector2(mOuterUV.xMax, mOuterUV.yMax);
                    mLabelHeight = Mathf.Max(mLabelHeight, mSprite.height);
                    p0.x = x;
                    // Glyphs hang down from y = 0; a 20x30 glyph at x = 0 spans (0,-30) to (20,0),
                    // and the next glyph starts at 20 plus mSpacing.
                    p0.y = y - mSprite.height;
                    p1.x = p0.x + mSprite.width;
                    p1.y = p0.y + mSprite.height;
                    x = (int)p1.x + mSpacing;


                    // Vertices go bottom-left, top-left, top-right, bottom-right, and the UVs
                    // below follow the same order.
                    verts.Add(new Vector3(p0.x, p0.y));
                    verts.Add(new Vector3(p0.x, p1.y));
                    verts.Add(new Vector3(p1.x, p1.y));
                    verts.Add(new Vector3(p1.x, p0.y));

                    uvs.Add(uv0);
                    uvs.Add(new Vector2(uv0.x, uv1.y));
                    uvs.Add(uv1);
                    uvs.Add(new Vector2(uv1.x, uv0.y));

                    Color col = color;
                    col.a *= panel.finalAlpha;
                    Color32 col32 = atlas.premultipliedAlpha ? NGUITools.ApplyPMA(col) : col;
                    cols.Add(col32);
                    cols.Add(col32);
                    cols.Add(col32);
                    cols.Add(col32);
                }
            }
            if (verts.buffer != null && verts.buffer.Length > 0 && orgVertsSize < verts.buffer.Length)
            {
                Vector2 pivotOff = pivotOffset;
				// Last vertex x minus first vertex x: two 20-wide glyphs with spacing 2 span
				// 0..42, giving a width of 42.
				mLabelWidth = (int)(verts.buffer[Mathf.Max(verts.size - 1, 0)].x - verts.buffer[orgVertsSize].x);

                // A pivotOffset.x of 0.5 gives linex = -21 for that width, centering the row; a
                // pivotOffset.y of 0 lifts the glyphs by mLabelHeight so their bottoms sit at 0.
                float linex = Mathf.Lerp(0, -mLabelWidth, pivotOff.x);
                float liney = Mathf.Lerp(mLabelHeight, 0, pivotOff.y);
                for (int i = orgVertsSize; i < verts.size; ++i)
                {
                    verts.buffer[i].x = linex + verts.buffer[i].x;
                    verts.buffer[i].y = liney + verts.buffer[i].y;
                }

            }

        }
    }


    private void UpdateNGUIText()
    {
        Pivot alignment = pivot;
        // Left-side and right-side pivots map to Left and Right, and every other pivot maps to
        // Center.
        if (alignment == Pivot.Left || alignment == Pivot.TopLeft || alignment == Pivot.BottomLeft)
        {
            NGUIText.alignment = NGUIText.Alignment.Left;
        }
        else if (alignment == Pivot.Right || alignment == Pivot.TopRight || alignment == Pivot.BottomRight)
        {
            NGUIText.alignment = NGUIText.Alignment.Right;
        }
        else
        {
            NGUIText.alignment = NGUIText.Alignment.Center;
        }
    }


    private void ProcessText()
    {
        mChanged = true;
        // Clears the local flag while leaving mChanged raised, so processedText stops reprocessing
        // but the widget still rebuilds.
        hasChanged = false;
        UpdateNGUIText();

        mProcessedText = mText;

    }
}
