using UnityEngine;

// The Unity scene: the main camera and the GameHandler object with its four prefabs.
// Application.LoadLevel(0) clears the scene and comes back here to build it again.
public static class Scene
{
	// Builds the scene; returns the GameHandler object.
	public static GameObject Build()
	{
		Engine.sceneLoader = Load;
		GameObject camera = SceneKit.Camera("Main Camera", null, true);
		camera.GetComponent<AudioSource>().clip = SceneKit.Clip();
		camera.AddComponent<FollowFlyer>();

		GameObject handler = SceneKit.Make("GameHandler", null, Vector3.zero);
		GameHandlerScript script = handler.AddComponent<GameHandlerScript>();
		script._goMainMenuPrefab = Prefab(MenuScenes.MainMenu());
		script._goGamePlayPrefab = Prefab(GamePlayScene.Build());
		script._goShopScenePrefab = Prefab(MenuScenes.Shop());
		script._goOptionScenePrefab = Prefab(MenuScenes.Options());
		return handler;
	}

	static void Load(int level)
	{
		Build();
	}

	static GameObject Prefab(GameObject root)
	{
		Engine.MakePrefab(root);
		return root;
	}
}

// On the main camera: during a run it stays over the flyer in x, 2 units ahead as at the launch, so that
// the enemies ahead come on screen; with no flyer (menus, shop, options) it is back at the origin.
public class FollowFlyer : MonoBehaviour
{
	void Update()
	{
		GameObject player = GameObject.Find("Player");
		transform.position = new Vector3(player == null ? 0 : player.transform.position.x + 2, 0, -10);
	}
}
