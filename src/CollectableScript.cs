using UnityEngine;

/// <summary>
/// Energy orb: in magnet mode an orb within 6 units is drawn to the player, the same rule
/// ObstacleScript uses for collectable enemies. Collection itself is handled by PlayerScript.
/// </summary>
public class CollectableScript : MonoBehaviour
{
	public GameObject _goPlayer;
	Vector3 mvecScale;

	void Start ()
	{
		mvecScale = new Vector3(0.05f,0.05f,0.0f);
	}

	void Update ()
	{
		PlayerMode playerMode = _goPlayer.GetComponent<PlayerScript>().GetPlayerMode();
		float distance = Vector3.Distance(gameObject.transform.position,_goPlayer.transform.position);
		if(playerMode == PlayerMode.MAGNET_MODE && distance < 6)
		{
			if(gameObject.transform.localScale.x > 0.3f)
				gameObject.transform.localScale -= mvecScale;
			gameObject.transform.position = Vector3.Lerp(gameObject.transform.position,_goPlayer.transform.position, Time.deltaTime * (20/distance));
		}
	}
}
