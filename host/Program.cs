// The start: plays the game's part. Loads the mods named on the command line (or the default
// set), then reads console commands, one a line, from standard input.
using System;

namespace GameHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Game game = Game.Start(args);
            Console.Write(game.StartOutput);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (line.Trim() == "exit" || line.Trim() == "quit")
                    break;
                Console.WriteLine("> " + line);
                Console.Write(game.Run(line));
            }
            return 0;
        }
    }
}
