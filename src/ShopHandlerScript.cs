/*
 * Holds a reference back to the object that instantiated the shop screen.
 */
using UnityEngine;

public class ShopHandlerScript : MonoBehaviour 
{
	public GameObject _goGameHandler;
}
