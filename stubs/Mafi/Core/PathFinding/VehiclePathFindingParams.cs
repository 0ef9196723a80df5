// Stand-in for the game's path finding (not the game's code): where a vehicle can drive.
namespace Mafi.Core.PathFinding
{
    public enum SteepnessPathability
    {
        S1 = 1, S2 = 2, S3 = 3, S4 = 4, S5 = 5, S6 = 6, S7 = 7, S8 = 8,
    }

    public enum HeightClearancePathability
    {
        H1 = 1, H2 = 2, H3 = 3, H4 = 4, H5 = 5,
    }

    public class VehiclePathFindingParams
    {
        public readonly RelTile1f VehicleSize;
        public readonly SteepnessPathability Steepness;
        public readonly HeightClearancePathability HeightClearance;
        public readonly Percent RoadPreference;
        public readonly Roads.RoadLaneType RoadLaneType;
        public readonly ThicknessTilesF MaxThickness;

        public VehiclePathFindingParams(RelTile1f vehicleSize, SteepnessPathability steepness, HeightClearancePathability heightClearance,
            Percent roadPreference, Roads.RoadLaneType roadLaneType, ThicknessTilesF maxThickness)
        {
            VehicleSize = vehicleSize;
            Steepness = steepness;
            HeightClearance = heightClearance;
            RoadPreference = roadPreference;
            RoadLaneType = roadLaneType;
            MaxThickness = maxThickness;
        }
    }
}
