// Stand-in for the game's ore sorting plants (not the game's code): a proto holds what it was given.
using Mafi.Core.Entities.Static;
using Mafi.Core.Entities.Static.Layout;

namespace Mafi.Core.Buildings.OreSorting
{
    public class OreSortingPlantProto : StaticEntityProto
    {
        public Quantity InputBufferCapacity { get; private set; }
        public Quantity OutputBuffersCapacity { get; private set; }
        public Quantity AcceptAllTrucksUntilFreeCapacity { get; private set; }
        public Duration Duration { get; private set; }
        public Quantity QuantityPerDuration { get; private set; }

        public OreSortingPlantProto(ID id, Str strings, EntityLayout layout, Gfx graphics, Quantity inputBufferCapacity,
            Quantity outputBuffersCapacity, Quantity acceptAllTrucksUntilFreeCapacity, Duration duration, Quantity quantityPerDuration)
            : base(id, strings, layout, graphics)
        {
            InputBufferCapacity = inputBufferCapacity;
            OutputBuffersCapacity = outputBuffersCapacity;
            AcceptAllTrucksUntilFreeCapacity = acceptAllTrucksUntilFreeCapacity;
            Duration = duration;
            QuantityPerDuration = quantityPerDuration;
        }
    }
}
