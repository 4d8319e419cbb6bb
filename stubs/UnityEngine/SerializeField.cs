// Stand-in for the Unity engine (UnityEngine): marks a private field that Instantiate copies.
namespace UnityEngine
{
	[System.AttributeUsage(System.AttributeTargets.Field)]
	public class SerializeField : System.Attribute { }
}
