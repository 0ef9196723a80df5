// Stand-in for the base game's trains (not the game's code): a station module proto holds what it was given.
using Mafi.Core.Entities;

namespace Mafi.Base.Prototypes.Trains
{
    public class TrainStationModuleProto : EntityProto
    {
        public Quantity Capacity { get; private set; }
        public Quantity TransferQuantity { get; private set; }

        public TrainStationModuleProto(ID id, Str strings, Quantity capacity, Quantity transferQuantity) : base(id, strings)
        {
            Capacity = capacity;
            TransferQuantity = transferQuantity;
        }
    }
}
