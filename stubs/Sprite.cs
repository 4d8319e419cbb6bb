// Stands in for a sprite of the sprite batcher (a renderer's quad): plain data, draws nothing.
using UnityEngine;

public class Sprite
{
	public GameObject client;			// the object the sprite belongs to
	public string frame;				// atlas frame name
	public Vector2 uvLowerLeft;			// the frame's rectangle in the sheet, pixels
	public Vector2 uvDimensions;
	public Vector2 size;
	public Vector3 position;
	public Color color = Color.white;
	public bool visible = true;
}
