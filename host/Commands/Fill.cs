// The host's fill command: products delivered into a storage, as belts or trucks bring them in the game.
using System;
using System.Linq;
using Mafi;
using Mafi.Core.Buildings.Storages;

namespace GameHost
{
    public sealed partial class Game
    {
        [HostCommand("fill", "fill <entityId> <quantity>", "products of its stored product delivered into a storage, as belts or trucks bring them")]
        private void fill(string[] args, string rest)
        {
            Storage storage = EntitiesManager.Entities.OfType<Storage>().FirstOrDefault(s => s.Id.Value.ToString() == args.FirstOrDefault()?.TrimStart('#'));
            if (storage == null || args.Length < 2)
            {
                Console.WriteLine("Usage: fill <storageId> <quantity>.");
                return;
            }
            Quantity left = storage.StoreAsMuchAs(int.Parse(args[1]).Quantity());
            Console.WriteLine($"{storage} holds {storage.CurrentQuantity} {storage.StoredProduct}{(left.IsPositive ? $"; {left} did not fit" : "")}.");
        }
    }
}
