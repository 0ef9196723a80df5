// The host's fill command: products delivered into a storage, as belts or trucks bring them in the game.
using System;
using System.Linq;
using Mafi;
using Mafi.Core.Buildings.Storages;

namespace GameHost
{
    public sealed partial class Game
    {
        [HostCommand("fill", "fill <entityId> <quantity>", "products of its stored product delivered into a storage, or into the buffers an entity opened to trucks, as belts or trucks bring them")]
        private void fill(string[] args, string rest)
        {
            Storage storage = EntitiesManager.Entities.OfType<Storage>().FirstOrDefault(s => s.Id.Value.ToString() == args.FirstOrDefault()?.TrimStart('#'));
            if (storage == null && args.Length >= 2 && fillInputBuffer(args[0].TrimStart('#'), int.Parse(args[1]).Quantity()))
                return;
            if (storage == null || args.Length < 2)
            {
                Console.WriteLine("Usage: fill <storageId> <quantity>.");
                return;
            }
            Quantity left = storage.StoreAsMuchAs(int.Parse(args[1]).Quantity());
            Console.WriteLine($"{storage} holds {storage.CurrentQuantity} {storage.StoredProduct}{(left.IsPositive ? $"; {left} did not fit" : "")}.");
        }

        /// <summary>Another entity gets the products in the buffers it opened to trucks (bait, inputs), as trucks bring them.</summary>
        private bool fillInputBuffer(string entityId, Quantity quantity)
        {
            var registry = Resolver.Resolve<Mafi.Core.Vehicles.VehicleBuffersRegistry>();
            var buffers = registry.InputBuffers.Where(b => b.Entity.Id.Value.ToString() == entityId).ToList();
            foreach (var (entity, buffer) in buffers)
            {
                Quantity left = buffer.StoreAsMuchAs(quantity);
                Console.WriteLine($"{entity} holds {buffer.Quantity} {buffer.Product.Id} in its input buffer{(left.IsPositive ? $"; {left} did not fit" : "")}.");
            }
            return buffers.Count > 0;
        }
    }
}
