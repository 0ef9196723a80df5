// The host's fill command: products delivered into a storage, or a product into what an entity takes in, as belts, trucks or ships bring them in the game.
using System;
using System.Linq;
using Mafi;
using Mafi.Core;
using Mafi.Core.Buildings.Shipyard;
using Mafi.Core.Buildings.Storages;
using Mafi.Core.Factory.Machines;
using Mafi.Core.Factory.NuclearReactors;
using Mafi.Core.Products;

namespace GameHost
{
    public sealed partial class Game
    {
        [HostCommand("fill", "fill <entityId> <quantity> [product]", "products of its stored product delivered into a storage, or into the buffers an entity opened to trucks; or that product into a machine's input, a shipyard's cargo or a reactor's water; as belts, trucks or ships bring them")]
        private void fill(string[] args, string rest)
        {
            // When a third argument names a product, the quantity goes straight into the entity.
            // An unknown id, or one that is not a product, falls through to the storage and buffer
            // forms below.
            if (args.Length >= 3 && ProtosDb.TryGetProto(new Mafi.Core.Prototypes.Proto.ID(args[2]), out ProductProto product))
            {
                var pq = new ProductQuantity(product, int.Parse(args[1]).Quantity());
                object entity = entityById(args[0]);
                // Each branch returns the part that did not fit. An unknown id, another kind of
                // entity, or a reactor whose water input holds a different product returns the
                // whole quantity, so the message reports 0 taken.
                Quantity notTaken = entity switch
                {
                    Machine machine => machine.StoreInput(pq),
                    Shipyard shipyard => shipyard.StoreCargo(pq),
                    NuclearReactor reactor when reactor.WaterIn.Product == product => reactor.WaterIn.StoreAsMuchAs(pq.Quantity),
                    _ => pq.Quantity,
                };
                // For an unknown id, entityById gives null and the raw id is printed instead.
                Console.WriteLine($"{entity?.ToString() ?? $"#{args[0]}"} took {pq.Quantity - notTaken} {product.Id}{(notTaken.IsPositive ? $"; {notTaken} did not fit" : "")}.");
                return;
            }
            // Only storages are searched here, so another entity with that id is passed on to
            // fillInputBuffer.
            Storage storage = EntitiesManager.Entities.OfType<Storage>().FirstOrDefault(s => s.Id.Value.ToString() == args.FirstOrDefault()?.TrimStart('#'));
            // Input buffers are tried only when no storage matched; true means they took the
            // products and the command is done.
            if (storage == null && args.Length >= 2 && fillInputBuffer(args[0].TrimStart('#'), int.Parse(args[1]).Quantity()))
                return;
            if (storage == null || args.Length < 2)
            {
                Console.WriteLine("Usage: fill <storageId> <quantity>, or fill <entityId> <quantity> <product>.");
                return;
            }
            // A storage stores only its own product, so no product is named; the part that did not
            // fit is returned.
            Quantity left = storage.StoreAsMuchAs(int.Parse(args[1]).Quantity());
            Console.WriteLine($"{storage} holds {storage.CurrentQuantity} {storage.StoredProduct}{(left.IsPositive ? $"; {left} did not fit" : "")}.");
        }

        /// <summary>Another entity gets the products in the buffers it opened to trucks (bait, inputs), as trucks bring them.</summary>
        private bool fillInputBuffer(string entityId, Quantity quantity)
        {
            var registry = Resolver.Resolve<Mafi.Core.Vehicles.VehicleBuffersRegistry>();
            // An entity may have several input buffers, and each gets the full quantity on its
            // own. With two buffers, "fill #7 100" offers 100 to each.
            var buffers = registry.InputBuffers.Where(b => b.Entity.Id.Value.ToString() == entityId).ToList();
            foreach (var (entity, buffer) in buffers)
            {
                Quantity left = buffer.StoreAsMuchAs(quantity);
                Console.WriteLine($"{entity} holds {buffer.Quantity} {buffer.Product.Id} in its input buffer{(left.IsPositive ? $"; {left} did not fit" : "")}.");
            }
            // False when the entity opened no buffers, which lets the caller print the usage line.
            return buffers.Count > 0;
        }
    }
}
