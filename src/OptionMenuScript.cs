/*
 * Option screen backdrop. Start gives this object to the OptionGUIScript on the option screen
 * manager's first GUI manager, and SetStoryMenu gives it to the StoryScript on the second.
 * setControlText swaps the material texture by index. SetStory(1) shows and resets the story
 * screen, and any other value hides it.
 */
using UnityEngine;

public class OptionMenuScript : MonoBehaviour {

public GameObject _goOptionScreenManager;

	public Texture2D[] _texOptionText;
	public GameObject _goStoryScreen;	
	
	// Use this for initialization
	void Start () 
	{
		_goOptionScreenManager.GetComponent<ScreenManager>()._GUIItmManagerArr[0].GetComponent<OptionGUIScript>()._goGameMenu = gameObject;
	}
	public void setControlText(int ch)
	{
		gameObject.renderer.material.mainTexture = _texOptionText[ch];
	}
	
	public void SetStory(int ch)
	{
		if(ch==1)
		{
          _goStoryScreen.SetActive(true);	
			
          _goStoryScreen.GetComponent<StoryChangeScript>().SetStory();
		}
		else
		{
			  _goStoryScreen.SetActive(false);
		}
	}
	
	public void SetStoryMenu()
	{
		_goOptionScreenManager.GetComponent<ScreenManager>()._GUIItmManagerArr[1].GetComponent<StoryScript>()._goGameMenu = gameObject;
	}
	
}
