// The host's map editor command: the map editor the game's main program runs, shown, and its load and resize panels used as the player does.
using System;
using Mafi;
using Mafi.Unity;

namespace GameHost
{
    public sealed partial class Game
    {
        [HostCommand("mapeditor", "mapeditor [load <map> | resize <width> <height>]", "the running map editor; load a map or resize it from its panels")]
        private void mapEditor(string[] args, string rest)
        {
            var main = Resolver.Resolve<Main>();
            if (main.CurrentMapEditor.IsNone)
            {
                Console.WriteLine("No map editor is running.");
                return;
            }
            Mafi.Unity.MapEditor.MapEditor editor = main.CurrentMapEditor.Value;
            if (args.Length >= 2 && args[0] == "load")
            {
                editor.LoadConfig.AddMap(args[1], $"Maps/{args[1]}.map");
                editor.LoadConfig.MapToLoad = args[1];
                editor.LoadConfig.Load();
            }
            else if (args.Length >= 3 && args[0] == "resize")
            {
                editor.SizeConfig.MapSize = new RelTile2i(int.Parse(args[1]), int.Parse(args[2]));
                editor.SizeConfig.Resize();
            }
            Console.WriteLine($"Running the {main.CurrentMapEditor.Value}.");
        }
    }
}
