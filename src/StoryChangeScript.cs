/*
 * Pages through story textures. SetStory shows page 0 and points iPage at page 1. Each left click
 * shows the page at iPage and then advances iPage, which stops at 3, so later clicks keep showing
 * that page.
 */
using UnityEngine;

public class StoryChangeScript : MonoBehaviour 
{
	public Texture2D[] _texStory;
	int iPage;
	void Start () 
	{
		
	}
	
	public void SetStory()
	{
		iPage = 0;
		gameObject.renderer.material.mainTexture = _texStory[iPage];   	
		iPage++;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.GetMouseButtonDown(0))
		{
	     	gameObject.renderer.material.mainTexture = _texStory[iPage]; 
		    if(iPage!=3)
			   iPage++;     	
	     
		}
	}
}
