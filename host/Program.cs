using System;

/// <summary>
/// Starts a scene by name and plays it from commands read on standard input, one a line.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        Shell shell = new Shell(Console.Out);
        if (args.Length == 0 || !shell.Load(args[0]))
        {
            Console.WriteLine("usage: dotnet run --project host -- SCENE");
            Console.WriteLine("scenes: " + string.Join(", ", Shell.Scenes));
            return args.Length == 0 ? 1 : 2;
        }
        string line;
        while ((line = Console.ReadLine()) != null && shell.Execute(line))
        {
        }
        return 0;
    }
}
