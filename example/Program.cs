// The host: starts the game with its saved data and reads typed commands from standard input.
public static class Program
{
	public static void Main(string[] args)
	{
		Host.Start(args.Length > 0 ? args[0] : "savedata.txt");
		string line;
		while ((line = System.Console.ReadLine()) != null)
		{
			if (System.Console.IsInputRedirected)
				Host.Output("> " + line);
			if (!Host.Command(line))
				break;
		}
		UnityEngine.PlayerPrefs.Save();
	}
}
