/*
 * On start, logs the screen width and deactivates any direct child named Bg2Camera.
 */
using UnityEngine;

public class GamePlayHandlerScript : MonoBehaviour 
{
	public GameObject _goGameHandler;
	// Use this for initialization
	void Start () 
	{
		print("====="+Screen.width +"=====");
		foreach(Transform child in this.transform)
		{
			if(child.gameObject.name == "Bg2Camera")
			{
				child.gameObject.SetActive(false);
			}
		}
	}
}
