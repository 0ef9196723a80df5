/*
 * Rescales base-game cargo wagons and train station modules from mod settings during registration,
 * and can optionally shorten train build times. Each float setting is rounded to 0.1 steps and
 * turned into a Percent. Wagon and station capacity both use the shared base multiplier plus their
 * own added multiplier. Station throughput uses only its added multiplier. Every change writes
 * private properties on protos already in the database, so only protos registered before this runs
 * are affected.
 */
using Mafi;
using Mafi.Base.Prototypes.Trains;
using COIExtended.Core.UserSettings;
using Mafi.Collections;
using Mafi.Core.Mods;
using Mafi.Core.Prototypes;
using Mafi.Core.Trains;

namespace COIExtended.Core.Prototypes.Trains;

public class ExtraTrainsData : IModData
{
    public void RegisterData(ProtoRegistrator registrator) 
    {
        makeAdjustmentsToExistingTrains(registrator);
    }

    //makes adjustements to base game train protos based on user settings
    public void makeAdjustmentsToExistingTrains(ProtoRegistrator registrator)
    {
        ProtosDb db = registrator.PrototypesDb;

        float baseTrainCapacityMultiplierFloat = ModSettingsDb.Instance.GetInnerSettingValue<ModSettingFloat>
            (Ids.Settings.BaseTrainCapacityMultiplier).Value;

        // Rounding keeps settings in 10% steps. For example, 1.23 rounds to 1.2 before the Percent
        // conversion.
        Percent baseTrainCapacityMultiplier = Percent.FromFloat(
            baseTrainCapacityMultiplierFloat.RoundToMultipleOf(0.1f));//0.1f for 10% intervals

        float addedTrainWagonCapacityMultiplierFloat = ModSettingsDb.Instance.GetInnerSettingValue<ModSettingFloat>
            (Ids.Settings.AddedTrainWagonCapacityMultiplier).Value;

        Percent addedWagonCapacityMultiplier = Percent.FromFloat(
            addedTrainWagonCapacityMultiplierFloat.RoundToMultipleOf(0.1f));//0.1f for 10% intervals

        float addedTrainStationCapacityMultiplierFloat = ModSettingsDb.Instance.GetInnerSettingValue<ModSettingFloat>
            (Ids.Settings.AddedTrainStationCapacityMultiplier).Value;

        Percent addedStationCapacityMultiplier = Percent.FromFloat(
            addedTrainStationCapacityMultiplierFloat.RoundToMultipleOf(0.1f));//0.1f for 10% intervals

        float addedTrainStationThroughputMultiplierFloat = ModSettingsDb.Instance.GetInnerSettingValue<ModSettingFloat>
            (Ids.Settings.AddedTrainStationThroughputMultiplier).Value;

        Percent addedStationThroughputMultiplier = Percent.FromFloat(
            addedTrainStationThroughputMultiplierFloat.RoundToMultipleOf(0.1f));//0.1f for 10% intervals

        // Multipliers are summed, not multiplied. Settings of 1.0 and 0.5 give the same Percent as
        // a single 1.5.
        Percent wagonCapacityMultiplier = baseTrainCapacityMultiplier + addedWagonCapacityMultiplier;

        Lyst<CargoWagonProto> allWagons = db.All<CargoWagonProto>().ToLyst();
        foreach (CargoWagonProto wagon in allWagons)
        {
            applyWagonCapacityMultiplier(wagon, wagonCapacityMultiplier);
        }

        Percent stationCapacityMultiplier = 
            baseTrainCapacityMultiplier + addedStationCapacityMultiplier;

        Lyst<Mafi.Base.Prototypes.Trains.TrainStationModuleProto> trainStations = 
            db.All<Mafi.Base.Prototypes.Trains.TrainStationModuleProto>().ToLyst();
        
        // Every station module gets the combined capacity multiplier. Throughput gets only the
        // added throughput multiplier, without the base one.
        foreach (var proto in trainStations)
        {
            applyStationCapacityMultiplier(proto, stationCapacityMultiplier);
            applyStationThroughputMultiplier(proto, addedStationThroughputMultiplier);
        }

        //modify build duration
        bool fixFasterTrainBuildTimeBugSetting = ModSettingsDb.Instance.
            GetInnerSettingValue<ModSettingBool>(Ids.Settings.ReduceTrainBuildDurationTime).Value;

        // When the setting is false, build durations stay exactly as the game defines them.
        if (fixFasterTrainBuildTimeBugSetting)
        {
            applyBuildDurationReduction(registrator);
        }
    }

    //halves the per-product build duration and quarters the extra build duration of all trains (before build speed multipliers)
    public void applyBuildDurationReduction(ProtoRegistrator registrator)
    {
        ProtosDb db = registrator.PrototypesDb;

        // Covers every train car proto present at this point, locomotives and wagons alike,
        // including mod-added ones registered earlier.
        Lyst<TrainCarBaseProto> allTrainCars = db.All<TrainCarBaseProto>().ToLyst();
        foreach (TrainCarBaseProto proto in allTrainCars)
        {
            Duration buildDurationPerProduct = proto.UniversalGetPrivateProperty<Duration>("BuildDurationPerProduct");
            Duration buildExtraDuration = proto.UniversalGetPrivateProperty<Duration>("BuildExtraDuration");

            // For example, a per-product duration of 10 s becomes 5 s and an extra duration of 60
            // s becomes 15 s. Both are read before either is written.
            proto.UniversalSetPrivateProperty<Duration>("BuildDurationPerProduct", buildDurationPerProduct / 2);
            proto.UniversalSetPrivateProperty<Duration>("BuildExtraDuration", buildExtraDuration / 4);
        }
    }

    //applies a user-specified multiplier to power (quantity of product transferred per time) of any station proto
    public void applyStationThroughputMultiplier(TrainStationModuleProto proto, Percent multiplier)
    {
        // A zero or negative throughput multiplier leaves TransferQuantity unchanged. So a
        // throughput setting of 0 keeps the original value instead of zeroing it.
        if (multiplier.IsNotPositive)
        {
            return;
        }

        // A new Quantity is built from the raw value and then scaled, so the proto's own value is
        // not altered until the setter runs.
        Quantity transferQuantity = new Quantity(proto.TransferQuantity.Value).ScaledBy(multiplier);

        proto.UniversalSetPrivateProperty<Quantity>("TransferQuantity", transferQuantity);
    }

    //applies a user-specified multiplier to the max capacity of any station proto
    public void applyStationCapacityMultiplier(TrainStationModuleProto proto, Percent multiplier)
    {
        // Scaled with no positivity check, so a combined multiplier of zero gives zero capacity.
        Quantity capacity = new Quantity(proto.Capacity.Value).ScaledBy(multiplier);

        proto.UniversalSetPrivateProperty <Quantity>("Capacity", capacity);
    }

    //applies a user-specified multiplier to the max capacity of any wagon proto
    public void applyWagonCapacityMultiplier(CargoWagonProto proto, Percent multiplier)
    {
        Quantity capacity = new Quantity(proto.Capacity.Value).ScaledBy(multiplier);
        // m_baseCapacity is read with a deep lookup, which can find it on a base class. It is
        // scaled by the same multiplier as Capacity so that both stay in proportion.
        Quantity baseCapacity = proto.UniversalGetPrivatePropertyDeep<Quantity>("m_baseCapacity").ScaledBy(multiplier);

        // Only a warning is logged; the non-positive value is still written below.
        if (baseCapacity.IsNotPositive)
        {
            Log.Warning($"Base capacity for {proto.Id} is not a positive number.");
        }

        proto.UniversalSetPrivateProperty<Quantity>("Capacity", capacity);
        proto.UniversalSetPrivateProperty<Quantity>("m_baseCapacity", baseCapacity);
        // SubCarCapacity is read through its public getter and scaled by the same multiplier as
        // the other two capacities.
        proto.UniversalSetPrivateProperty<Quantity>("SubCarCapacity", proto.SubCarCapacity.ScaledBy(multiplier));
    }
}
