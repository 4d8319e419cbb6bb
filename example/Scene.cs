using UnityEngine;

// The Unity scene: the main camera and the GameHandler object with its four prefabs.
// Application.LoadLevel(0) clears the scene and comes back here to build it again.
public static class Scene
{
	static GameObject mMainMenu;
	static GameObject mGamePlay;
	static GameObject mShop;
	static GameObject mOptions;

	// Builds the scene; returns the GameHandler object. The prefabs are built once and kept.
	public static GameObject Build()
	{
		Engine.sceneLoader = Load;
		if (mMainMenu == null)
			mMainMenu = Prefab(MenuScenes.MainMenu());
		if (mGamePlay == null)
			mGamePlay = Prefab(GamePlayScene.Build());
		if (mShop == null)
			mShop = Prefab(MenuScenes.Shop());
		if (mOptions == null)
			mOptions = Prefab(MenuScenes.Options());

		GameObject camera = SceneKit.Camera("Main Camera", null, true);
		camera.GetComponent<AudioSource>().clip = SceneKit.Clip();

		GameObject handler = SceneKit.Make("GameHandler", null, Vector3.zero);
		GameHandlerScript script = handler.AddComponent<GameHandlerScript>();
		script._goMainMenuPrefab = mMainMenu;
		script._goGamePlayPrefab = mGamePlay;
		script._goShopScenePrefab = mShop;
		script._goOptionScenePrefab = mOptions;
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
