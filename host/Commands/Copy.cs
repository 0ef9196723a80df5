// The host's copy command: one entity's settings copied and pasted on another, as the game's copy tool does.
using System;
using System.Linq;
using Mafi.Core.Entities;

namespace GameHost
{
    public sealed partial class Game
    {
        [HostCommand("copy", "copy <fromId> <toId>", "copy an entity's settings and paste them on another")]
        private void copy(string[] args, string rest)
        {
            // A missing argument gives null from ElementAtOrDefault, and entityById matches
            // nothing for null. A short command or an entity without copyable settings therefore
            // reaches the message below instead of throwing.
            var from = entityById(args.ElementAtOrDefault(0)) as IEntityWithCloneableConfig;
            var to = entityById(args.ElementAtOrDefault(1)) as IEntityWithCloneableConfig;
            if (from == null || to == null)
            {
                Console.WriteLine($"Both #{args.ElementAtOrDefault(0)} and #{args.ElementAtOrDefault(1)} must be entities with settings to copy.");
                return;
            }
            // The container is keyed by the source's type. The source writes its settings into it
            // and the target reads them back, and the printed keys show which settings moved.
            var data = new EntityConfigData(from.GetType());
            from.AddToConfig(data);
            to.ApplyConfig(data);
            Console.WriteLine($"Copied {from} to {to}: {string.Join(", ", data.Keys)}.");
        }

        /// <summary>
        /// Matches by the text of the id's value, with an optional leading '#', so "#42" and "42"
        /// find the same entity. Returns null when nothing matches.
        /// </summary>
        private IEntity entityById(string id) => EntitiesManager.Entities.FirstOrDefault(e => e.Id.Value.ToString() == id?.TrimStart('#'));
    }
}
