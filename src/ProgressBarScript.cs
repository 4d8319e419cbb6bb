using UnityEngine;

/// <summary>
/// Stretches the bar horizontally with the player's energy every frame.
/// </summary>
public class ProgressBarScript : MonoBehaviour {

	public GameObject _goPlayer;
	
	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
		float playerEnergyCount = _goPlayer.GetComponent<PlayerScript>().GetPlayerEnergy();
		// Width is energy divided by 0.25, e.g. energy 0.1 gives x scale 0.4.
		gameObject.transform.localScale = new Vector3(playerEnergyCount/0.25f, gameObject.transform.localScale.y, gameObject.transform.localScale.z);
	}
}
