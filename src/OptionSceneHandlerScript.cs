/*
 * Holds a reference back to the object that instantiated the option screen.
 */
using UnityEngine;

public class OptionSceneHandlerScript : MonoBehaviour 
{
	public GameObject _goGameHandler;
}
