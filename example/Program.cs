using System;

// Starts the scene and passes on the player's commands, one a line, printing the screen after each.
public static class Program
{
	public static void Main()
	{
		Scene scene = Scene.Build();
		Console.Write(scene.Screen());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			if (line.Trim().Length == 0 || line.StartsWith("#"))
				continue;
			try
			{
				scene.Execute(line);
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e.Message);
			}
			Console.Write(scene.Screen());
		}
	}
}
