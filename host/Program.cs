// The start: plays Unity's part. It fills the scene and resource registries, loads the save, opens the
// Menu and runs the frame loop, reading one command a line from the keyboard or a piped file.
using System;

public static class Program
{
    public static int Main(string[] args)
    {
        GameHost.Boot();
        Console.WriteLine("Scene " + UnityEngine.Engine.SceneName + ". Type 'show' to see what is on screen, 'help' for the commands.");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "quit") break;
            string output = GameHost.Execute(line);
            if (output.Length > 0) Console.WriteLine(output);
        }
        return 0;
    }
}
