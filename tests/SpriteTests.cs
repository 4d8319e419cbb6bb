/*
 * Tests sprite animation, sprite removal and digit labels against a small sprite manager built in
 * code, after Engine.Clear has emptied the scene. MakeManager gives a LinkedSpriteManager an atlas
 * text of frame lines, and MakeSprite attaches a SpriteData with one two-frame animation at 10 fps
 * that either loops or does not. Engine.Step advances time by the given amount.
 */
using UnityEngine;
using Xunit;

public class SpriteTests
{
	static GameObject MakeManager()
	{
		GameObject go = new GameObject("SpriteManager");
		go.AddComponent<LinkedSpriteManager>();
		go.AddComponent<SpriteAtlasDataHandler>()._spriteAtlastextAsset =
			new TextAsset("a.png 0 0 10 10\nb.png 10 0 10 10\nstrip.png 0 20 100 20\n");
		return go;
	}

	static SpriteData MakeSprite(GameObject manager, bool loop)
	{
		SpriteData sd = new GameObject("Thing").AddComponent<SpriteData>();
		sd._SpriteManager = manager.GetComponent<LinkedSpriteManager>();
		sd._SpriteAtlasDataHandler = manager.GetComponent<SpriteAtlasDataHandler>();
		sd._SpriteFrameName = "a.png";
		sd._ArrAnimationdata = new AnimationData[] {
			new AnimationData { _AnimationName = "Anim", _FrameNames = new string[] { "a.png", "b.png" }, _fps = 10, _loop = loop } };
		return sd;
	}

	[Fact]
	public void NonLoopingAnimationCallsBackOnceAtItsEnd()
	{
		Engine.Clear();
		SpriteData sd = MakeSprite(MakeManager(), false);
		int calls = 0;
		sd.runAnimationWithAnimationName("Anim");
		sd.animationCompleteCallBack = () => calls++;
		Engine.Step(0.1f);
		Assert.Equal("b.png", sd._Sprite.frame);
		Assert.Equal(0, calls);
		for (int i = 0; i < 20; i++)
			Engine.Step(0.1f);
		// Twenty more steps run far past the end of the two frames, yet the callback fires only
		// once and the last frame stays shown.
		Assert.Equal(1, calls);
		Assert.Equal("b.png", sd._Sprite.frame);
	}

	[Fact]
	public void LoopingAnimationNeverCallsBack()
	{
		Engine.Clear();
		SpriteData sd = MakeSprite(MakeManager(), true);
		int calls = 0;
		sd.runAnimationWithAnimationName("Anim");
		sd.animationCompleteCallBack = () => calls++;
		for (int i = 0; i < 20; i++)
			Engine.Step(0.1f);
		Assert.Equal(0, calls);
	}

	[Fact]
	public void RemoveSpriteLeavesTheBatcherWithoutIt()
	{
		Engine.Clear();
		GameObject manager = MakeManager();
		SpriteData sd = MakeSprite(manager, false);
		// The sprite is checked in the batcher only after a frame has run.
		Engine.Step(0.1f);
		Sprite sprite = sd._Sprite;
		Assert.Contains(sprite, manager.GetComponent<LinkedSpriteManager>().sprites);
		sd.removeSprite();
		Assert.Null(sd._Sprite);
		Assert.DoesNotContain(sprite, manager.GetComponent<LinkedSpriteManager>().sprites);
	}

	[Fact]
	public void LabelSetStringShowsTheNewDigits()
	{
		Engine.Clear();
		GameObject manager = MakeManager();
		LinkedSpriteManager sprites = manager.GetComponent<LinkedSpriteManager>();
		CLabelAtlas label = CLabelAtlas.create("0", sprites, manager.GetComponent<SpriteAtlasDataHandler>(),
			"strip.png", 0, CLabelAtlas.LabelTextAlignment.LeftToRight);
		label.setString("42");
		Assert.Equal("42", label.text);
		// Two sprites for "42" shows that no sprite from the initial "0" is left over.
		Assert.Equal(2, sprites.sprites.Count);
		// Digit d starts at x = 10 * d, so "4" is at 40 and "2" is at 20, in string order from
		// left to right.
		Assert.Equal(40f, sprites.sprites[0].uvLowerLeft.x);
		Assert.Equal(20f, sprites.sprites[1].uvLowerLeft.x);
	}
}
