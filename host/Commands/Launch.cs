// The host's rocket launch: a rocket sent to space with the cargo a player loaded, as the game's launch
// pad sends it; the orbit manager says which products a rocket may carry.
using System;
using System.Linq;
using Mafi;
using Mafi.Core;
using Mafi.Core.Products;
using Mafi.Core.SpaceProgram;

namespace GameHost
{
    public sealed partial class Game
    {
        [HostCommand("launch", "launch [productId quantity]", "a rocket launched with that cargo, if rockets may carry it; with none, the cargo rockets may carry")]
        private void launch(string[] args, string rest)
        {
            var orbit = Resolver.Resolve<OrbitManager>();
            if (args.Length < 2)
            {
                Console.WriteLine($"Rockets may carry: {string.Join(", ", orbit.GetAllAllowedCargo().Select(p => p.Id))}.");
                return;
            }
            if (!ProtosDb.TryGetProto(new ProductProto.ID(args[0]), out ProductProto product))
            {
                Console.WriteLine($"No product {args[0]}.");
                return;
            }
            var cargo = new ProductQuantity(product, int.Parse(args[1]).Quantity());
            if (!orbit.CanRocketDeliverCargo(cargo))
            {
                Console.WriteLine($"A rocket can't carry {cargo}.");
                return;
            }
            Resolver.Resolve<RocketLaunchManager>().Launch(new RocketEntity(cargo));
            Console.WriteLine($"Launched a rocket with {cargo}.");
        }
    }
}
