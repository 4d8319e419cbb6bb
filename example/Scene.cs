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
