using System;
using System.IO;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Starts the game in its first scene, as a build does, then plays one typed command a line
    /// from standard input. The optional argument is the folder for saved data.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            Host.Reset(args.Length > 0 ? Path.GetFullPath(args[0]) : null);
            Scenes.Register();
            Host.Start(0);
            var commands = new Commands(Console.Out);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                Console.WriteLine("> " + line);
                commands.Run(line);
            }
            Host.Quit();
            return 0;
        }
    }
}
