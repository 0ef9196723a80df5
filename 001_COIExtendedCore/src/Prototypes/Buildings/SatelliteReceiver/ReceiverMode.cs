using COIExtended.Core.Space;
using Mafi;

namespace COIExtended.Core.Prototypes.Buildings.SatelliteReceiver;

/// <summary>
/// One way a satellite receiver can work: which satellite network it listens to, how much it can
/// take from it, and whether it draws power (or computing) to run and gives power (or computing)
/// to the grid. Supercomputer modes deal in computing, every other mode in electricity.
/// </summary>
public sealed class ReceiverMode
{
    public readonly string Name;
    public readonly SatelliteType Type;
    public readonly Electricity MaxReceiveCapacity;
    public readonly Computing MaxReceiveCapacityComputing;
    public readonly bool IsConsumer;
    public readonly bool IsGenerator;
    public readonly Electricity PowerConsumption;
    public readonly Computing ComputingConsumption;

    public ReceiverMode(string name, SatelliteType type, Electricity maxReceiveCapacity, Computing maxReceiveCapacityComputing,
        bool isConsumer, bool isGenerator, Electricity powerConsumption, Computing computingConsumption)
    {
        Name = name;
        Type = type;
        MaxReceiveCapacity = maxReceiveCapacity;
        MaxReceiveCapacityComputing = maxReceiveCapacityComputing;
        IsConsumer = isConsumer;
        IsGenerator = isGenerator;
        PowerConsumption = powerConsumption;
        ComputingConsumption = computingConsumption;
    }

    public override string ToString() => Name;
}
