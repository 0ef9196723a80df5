/*
 * Defines a ground receiver tied to one satellite type. It has fixed maximum capacities and
 * settable current amounts for both electricity and computing. It also has a settable
 * network-alignment flag and a read-only priority.
 */
using Mafi;
using Mafi.Core.Entities;
using Mafi.Serialization;
using Mafi.Collections;

namespace COIExtended.Core.Space;

public interface ISatelliteReceiverEntity : IEntity, IObjectWithTitle, IIsSafeAsHashKey
{
    SatelliteType ReceiverType { get; }

    Electricity MaxReceiveCapacity { get; }
    Computing MaxReceiveCapacityComputing { get; }

    Electricity CurrentReceiving { get; set; }
    Computing CurrentReceivingComputing { get; set; }

    bool IsNetworkAligned { get; set; }
    int NetworkPriority { get; }
}
