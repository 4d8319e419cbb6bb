/*
 * Holds a reference back to the object that instantiated the main menu.
 */
using UnityEngine;

public class MainMenuHandlerScript : MonoBehaviour 
{
	public GameObject _goGameHandler;
}
