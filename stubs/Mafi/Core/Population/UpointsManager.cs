// Stand-in for the game's unity points (not the game's code): the points the player has to spend.
using Mafi.Core.Prototypes;
using Mafi.Serialization;

namespace Mafi.Core.Population
{
    [GenerateSerializer]
    [GlobalDependency(RegistrationMode.AsEverything)]
    public class UpointsManager : IUpointsManager
    {
        public Upoints Quantity { get; private set; }
        public Percent QuickActionCostMultiplier { get; set; } = Percent.Hundred;

        public bool CanConsume(Upoints upoints) => Quantity.Value >= upoints.Value;

        public void ConsumeExactly(Proto.ID categoryId, Upoints upoints) => Quantity -= upoints;
    }
}
