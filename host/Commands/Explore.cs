// The host's exploration: a ship reaches a world map location; as in the game it is explored and gets the
// entity of the proto it holds (a mine, a village, ...), which the player then owns.
using System;
using System.Linq;
using System.Reflection;
using Mafi.Core.Entities;
using Mafi.Core.World;
using Mafi.Core.World.Entities;

namespace GameHost
{
    public sealed partial class Game
    {
        [HostCommand("explore", "explore <locationId>", "a ship explores a world map location; its entity proto becomes the location's entity")]
        private void explore(string[] args, string rest)
        {
            WorldMapLocation location = Resolver.Resolve<WorldMapManager>().Map.Locations.FirstOrDefault(l => l.Id.Value.ToString() == rest.TrimStart('#'));
            if (location == null)
            {
                Console.WriteLine($"No location #{rest}.");
                return;
            }
            typeof(WorldMapLocation).GetProperty(nameof(WorldMapLocation.State)).SetValue(location, WorldMapLocationState.Explored);
            WorldMapEntityProto proto = location.EntityProto.ValueOrNull;
            if (proto == null || location.Entity.HasValue)
            {
                Console.WriteLine($"Explored #{location.Id} {location}: {(location.Entity.HasValue ? $"it holds {location.Entity.Value}" : "nothing to build there")}.");
                return;
            }
            // The proto names its entity class when it has its own; else the class that takes its proto.
            Type entityType = proto.EntityType is Type own && !own.IsAbstract && typeof(Entity).IsAssignableFrom(own) ? own : entityTypeFor(proto);
            if (entityType == null)
            {
                Console.WriteLine($"Explored #{location.Id} {location}: no entity class takes a {proto.GetType().Name} ({proto.Id}).");
                return;
            }
            var entity = (Entity)Resolver.Instantiate(entityType, EntitiesManager.GetNextId(), proto, location);
            typeof(WorldMapLocation).GetProperty(nameof(WorldMapLocation.Entity)).SetValue(location, Mafi.Option.Some((IWorldMapEntity)entity));
            EntitiesManager.Add(entity);
            Console.WriteLine($"Explored #{location.Id} {location}: {entity} of {proto.Id}.");
        }
    }
}
