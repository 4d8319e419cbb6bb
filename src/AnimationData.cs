/// <summary>
/// One named frame animation of a SpriteData: its frames (atlas frame names) shown one after
/// another at _fps frames a second; a looping one starts over, a non-looping one stops on its
/// last frame.
/// </summary>
[System.Serializable]
public class AnimationData
{
	public string _AnimationName;
	public string[] _FrameNames;
	public float _fps;
	public bool _loop;
}
