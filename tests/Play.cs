using UnityEngine;
using Xunit;

namespace Tests
{
	// Drives the host's scene the way a player does, for the job tests.
	static class Play
	{
		// A fresh start: saved data in memory only, the store unpaid, the main menu up.
		public static GameObject Start()
		{
			NativePlatform.requests.Clear();
			NativePlatform.storePaid = false;
			Engine.Errors.Clear();
			Host.Output = line => { };
			return Host.Start(null);
		}

		// From the main menu into a run, until the launch is over and the flyer is under the player's control.
		public static PlayerScript StartRun()
		{
			Assert.True(Host.Tap("BtnAdventure"));
			PlayerScript player = null;
			for (int i = 0; i < 300 && (player == null || player._bPause || GameObject.Find("PauseBtn") == null); i++)
			{
				Host.Step();
				GameObject go = GameObject.Find("Player");
				player = go == null ? null : go.GetComponent<PlayerScript>();
			}
			Assert.NotNull(player);
			Assert.False(player._bPause);
			return player;
		}

		// Runs frames until the condition holds or the time is up.
		public static bool Until(System.Func<bool> condition, float seconds)
		{
			for (float t = 0; t < seconds; t += Host.StepTime)
			{
				if (condition())
					return true;
				Host.Step();
			}
			return condition();
		}
	}
}
