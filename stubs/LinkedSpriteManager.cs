// Stands in for the sprite batcher, a renderer: holds its material and the sprites added to it; draws nothing.
using System.Collections.Generic;
using UnityEngine;

public class LinkedSpriteManager : MonoBehaviour
{
	public Material material;
	public List<Sprite> sprites = new List<Sprite>();

	public Sprite AddSprite(GameObject client)
	{
		Sprite sprite = new Sprite();
		sprite.client = client;
		sprites.Add(sprite);
		return sprite;
	}

	public void RemoveSprite(Sprite sprite)
	{
		sprites.Remove(sprite);
	}
}
