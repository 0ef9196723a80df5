/*
 * Placement check results: Success is zero and each other value names a failure.
 */
namespace COIExtended.Core.RandomWorldGen;

public enum PlacementValidationState
{
    Success = 0,
    TooClose = 1,
    OutOfBounds = 2,
    OutsideShape = 3,
    InvalidConfig = 4,
    InvalidCell = 5,
    NoNearbyPoint = 6,
}
