using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The frames of one sprite sheet. _spriteAtlastextAsset holds one frame a line:
/// "NAME X Y W H" (pixels). The text is read again whenever another asset is put in its place
/// (the stage and the costume swap it).
/// </summary>
public class SpriteAtlasDataHandler : MonoBehaviour {

	public TextAsset _spriteAtlastextAsset;

	private TextAsset mReadTextAsset;
	private Dictionary<string,int[]> mDictFrames;

	/// <summary>
	/// The frame's rectangle in the sheet as { X, Y, W, H }.
	/// </summary>
	public int[] getFrame(string frameName)
	{
		if(mDictFrames == null || mReadTextAsset != _spriteAtlastextAsset)
		{
			mReadTextAsset = _spriteAtlastextAsset;
			mDictFrames = new Dictionary<string,int[]>();
			foreach(string line in _spriteAtlastextAsset.text.Split('\n'))
			{
				string[] parts = line.Split((char[])null, System.StringSplitOptions.RemoveEmptyEntries);
				if(parts.Length == 5)
				{
					mDictFrames[parts[0]] = new int[] { int.Parse(parts[1]), int.Parse(parts[2]), int.Parse(parts[3]), int.Parse(parts[4]) };
				}
			}
		}
		return mDictFrames[frameName];
	}
}
