/*
 * Five satellite kinds, numbered from zero, so SolarPower is zero.
 */
using Mafi.Serialization;

namespace COIExtended.Core.Space;

public enum SatelliteType
{
    SolarPower,
    HighNi,
    LaserComm,
    Supercomputer,
    Relay,
}
