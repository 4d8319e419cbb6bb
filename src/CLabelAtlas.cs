using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A label of digits drawn as sprites cut from a number strip: the strip's atlas frame holds
/// '0' to '9' in ten cells of equal width. Each digit is setScale wide and high (world units);
/// the next digit follows after one cell plus the spacing (strip pixels). LeftToRight starts at
/// the label's position, Justified centres the string on it.
/// </summary>
public class CLabelAtlas : MonoBehaviour {

	public enum LabelTextAlignment { LeftToRight, Justified }

	private LinkedSpriteManager mSpriteManager;
	private SpriteAtlasDataHandler mSpriteAtlasDataHandler;
	private string mstrStripFrame;
	private int miSpacing;
	private LabelTextAlignment meAlignment;
	private Vector2 mvScale = new Vector2(1.0f,1.0f);
	private string mstrText = string.Empty;
	private List<Sprite> mDigitSprites = new List<Sprite>();

	/// <summary>
	/// The string the label shows.
	/// </summary>
	public string text
	{
		get { return mstrText; }
	}

	public static CLabelAtlas create(string text, LinkedSpriteManager spriteManager, SpriteAtlasDataHandler spriteAtlasDataHandler, string stripFrame, int spacing, LabelTextAlignment alignment)
	{
		GameObject goLabel = new GameObject("Label_" + stripFrame + "_" + text);
		CLabelAtlas label = goLabel.AddComponent<CLabelAtlas>();
		label.mSpriteManager = spriteManager;
		label.mSpriteAtlasDataHandler = spriteAtlasDataHandler;
		label.mstrStripFrame = stripFrame;
		label.miSpacing = spacing;
		label.meAlignment = alignment;
		label.setString(text);
		return label;
	}

	public void setPosition(Vector3 position)
	{
		transform.position = position;
		Layout();
	}

	public void setScale(Vector2 scale)
	{
		mvScale = scale;
		Layout();
	}

	/// <summary>
	/// Shows the new string: one sprite a digit, each cut from its cell of the strip.
	/// </summary>
	public void setString(string text)
	{
		destroyLabel();
		mstrText = text;
		int[] strip = mSpriteAtlasDataHandler.getFrame(mstrStripFrame);
		int iCellWidth = strip[2] / 10;
		foreach(char ch in text)
		{
			Sprite digit = mSpriteManager.AddSprite(gameObject);
			digit.frame = mstrStripFrame;
			digit.uvLowerLeft = new Vector2(strip[0] + (ch - '0') * iCellWidth, strip[1]);
			digit.uvDimensions = new Vector2(iCellWidth, strip[3]);
			mDigitSprites.Add(digit);
		}
		Layout();
	}

	/// <summary>
	/// Takes the label's digits out of the sprite manager; the caller destroys the object.
	/// </summary>
	public void destroyLabel()
	{
		foreach(Sprite digit in mDigitSprites)
		{
			mSpriteManager.RemoveSprite(digit);
		}
		mDigitSprites.Clear();
	}

	void Layout()
	{
		if(mDigitSprites.Count == 0)
			return;

		float fCellWidth = mDigitSprites[0].uvDimensions.x;
		float fAdvance = mvScale.x * (fCellWidth + miSpacing) / fCellWidth;
		float fStartX = 0.0f;
		if(meAlignment == LabelTextAlignment.Justified)
			fStartX = -fAdvance * (mDigitSprites.Count - 1) / 2.0f;

		for(int i = 0; i < mDigitSprites.Count; i++)
		{
			mDigitSprites[i].size = mvScale;
			mDigitSprites[i].position = transform.position + new Vector3(fStartX + fAdvance * i, 0.0f, 0.0f);
		}
	}
}
