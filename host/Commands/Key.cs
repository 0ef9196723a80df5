// The host's key command: a shortcut pressed by the player, handled by the game's input manager.
using System;
using System.Linq;
using Mafi;
using Mafi.Core.Input;
using Mafi.Unity.InputControl;
using UnityEngine;

namespace GameHost
{
    public sealed partial class Game
    {
        [HostCommand("key", "key <shortcut> [x,y [x,y]]", "press a shortcut (F9, Ctrl+T, ...); a mouse button at a tile, or dragged from one to another")]
        private void pressKey(string[] args, string rest)
        {
            // A shortcut is required; the tiles are optional.
            if (args.Length == 0)
            {
                Console.WriteLine("Usage: key <shortcut> [x,y [x,y]]");
                return;
            }
            // Each '+'-separated part becomes a key, so "Ctrl+T" gives LeftControl and T. An
            // unknown name throws from parseKey.
            KeyCode[] keys = args[0].Split('+').Select(parseKey).ToArray();
            // Each tile is written as "x,y". The last tile is where the mouse is, and when there
            // are two the first is where the drag starts.
            Tile2i[] tiles = args.Skip(1).Select(parseTile).ToArray();
            var inputMgr = Resolver.Resolve<UnityInputManager>();
            var scheduler = Resolver.Resolve<InputScheduler>();
            // The command count and the active controllers are recorded so that afterwards only
            // new commands and a change in activation are reported.
            int commandsBefore = scheduler.ScheduledCommands.Count;
            var activeBefore = inputMgr.ActiveControllers.ToList();

            // The hovered entity is set before the press, so a handler that acts on what is under
            // the cursor finds it.
            if (tiles.Length > 0)
                Resolver.Resolve<CursorPickingManager>().HoveredEntity = entityAt(tiles.Last());
            // With no tiles the position is the default tile and no drag start is passed.
            object handler = inputMgr.PressKeys(keys, tiles.LastOrDefault(), tiles.Length > 1 ? tiles[0] : null);

            // Three reports follow: no handler; a controller whose active state flipped; any other
            // handler, including a controller that stays as it was.
            if (handler == null)
                Console.WriteLine($"{args[0]}: nothing uses this shortcut now.");
            else if (handler is IUnityInputController controller && inputMgr.ActiveControllers.Contains(controller) != activeBefore.Contains(controller))
                Console.WriteLine($"{args[0]}: {typeName(handler)} {(inputMgr.ActiveControllers.Contains(controller) ? "activated" : "deactivated")}.");
            else
                Console.WriteLine($"{args[0]}: handled by {typeName(handler)}.");
            // Skipping the earlier count lists only the commands this press added.
            foreach (object command in scheduler.ScheduledCommands.Skip(commandsBefore))
                Console.WriteLine($"  scheduled {command}");
            printFrame();
        }

        /// <summary>One frame drawn after the keys: what the mods asked to draw and the highlights they keep.</summary>
        private void printFrame()
        {
            // Cleared so the listing holds only this frame's draw calls.
            Graphics.DrawCalls.Clear();
            // One render update is run so the mods draw the frame.
            Resolver.Resolve<Mafi.Core.GameLoop.GameLoopEvents>().RenderUpdate.Invoke(new Mafi.Core.GameTime(false));
            // Each draw call prints its instance count, its mesh and material, and the distinct
            // colours among its first Count entries when the material has a colour buffer.
            foreach (Graphics.DrawCall call in Graphics.DrawCalls)
                Console.WriteLine($"  drew {call.Count} x {call.Mesh?.name} with {call.Material?.name}"
                    + (call.Material?.GetBuffer("_ColorBuffer") is ComputeBuffer colors
                        ? $", colours {string.Join(", ", colors.Data.Take(call.Count).Distinct())}" : ", no colour per instance"));
            // Highlights are grouped by colour, one line per colour listing its entities.
            foreach (var group in Resolver.Resolve<Mafi.Unity.Entities.EntitiesRenderingManager>().Highlights.Values.GroupBy(h => h.Color))
                Console.WriteLine($"  highlighted in {group.Key}: {string.Join(", ", group.Select(h => h.Entity))}");
        }

        /// <summary>The entity under the cursor at the tile: a conveyor passing over it, else a building standing on it.</summary>
        private Mafi.Core.Entities.IEntity entityAt(Tile2i tile)
            => EntitiesManager.Entities.OfType<Mafi.Core.Factory.Transports.Transport>().FirstOrDefault(t => t.Trajectory.Waypoints.Any(w =>
                    w.Position.X.ToIntRounded() == tile.X && w.Position.Y.ToIntRounded() == tile.Y))
               ?? (Mafi.Core.Entities.IEntity)EntitiesManager.Entities.OfType<Mafi.Core.Entities.Static.StaticEntity>().FirstOrDefault(e =>
                    e.Transform.Position.X == tile.X && e.Transform.Position.Y == tile.Y);

        /// <summary>
        /// Modifier words map to the left-hand keys. A single digit maps to the top-row keys, so
        /// "3" is Alpha0 + 3, which is Alpha3. Any other name is matched to a KeyCode ignoring
        /// case, and an unknown one throws.
        /// </summary>
        private static KeyCode parseKey(string name)
        {
            switch (name.ToLowerInvariant())
            {
                case "ctrl": return KeyCode.LeftControl;
                case "shift": return KeyCode.LeftShift;
                case "alt": return KeyCode.LeftAlt;
            }
            if (name.Length == 1 && char.IsDigit(name[0]))
                return KeyCode.Alpha0 + (name[0] - '0');
            return Enum.TryParse(name, true, out KeyCode key) ? key : throw new ArgumentException($"Unknown key {name}.");
        }

        private static Tile2i parseTile(string text)
        {
            string[] parts = text.Split(',');
            // A text without a comma throws IndexOutOfRangeException, and a part that is not a
            // number throws FormatException.
            return new Tile2i(int.Parse(parts[0]), int.Parse(parts[1]));
        }

        /// <summary>
        /// Drops the namespace and turns the '+' of nested types into '.', so Ns.Outer+Inner prints
        /// as Outer.Inner.
        /// </summary>
        private static string typeName(object obj) => obj.GetType().FullName.Substring(obj.GetType().Namespace.Length + 1).Replace('+', '.');
    }
}
