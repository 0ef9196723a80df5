// Stand-in for the game's shipyard prototype (not the game's code): what it was given.
using Mafi.Core.Entities.Static;
using Mafi.Core.Entities.Static.Layout;

namespace Mafi.Core.Buildings.Shipyard
{
    public class ShipyardProto : StaticEntityProto
    {
        public Quantity CargoCapacity { get; private set; }

        public ShipyardProto(ID id, Str strings, EntityLayout layout, Gfx graphics, Quantity cargoCapacity)
            : base(id, strings, layout, graphics)
        {
            CargoCapacity = cargoCapacity;
        }
    }
}
