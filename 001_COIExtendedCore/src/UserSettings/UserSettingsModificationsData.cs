/*
 * Applies the user's mod settings to game prototypes while mod data is registered. It sets
 * shipyard cargo capacity, adds a sixth disease, spreads the distances of all six diseases across
 * the generated map size, raises a shaft throughput limit, and changes truck cargo pickup time and
 * ore sorting plant buffers and timing. The values come from the ModSettingsDb and
 * MapGeneratorConfig singletons, so both must hold the chosen settings before RegisterData runs.
 * Most changes rewrite each prototype's properties in place through SetPrivateProperty. The
 * property names come from nameof, and the new value is usually computed from the current one.
 */
using COIExtended.Core.RandomWorldGen;
using Mafi;
using Mafi.Base;
using Mafi.Core;
using Mafi.Core.Buildings.OreSorting;
using Mafi.Core.Buildings.Shipyard;
using Mafi.Core.Factory.MechanicalPower;
using Mafi.Core.Game;
using Mafi.Core.Mods;
using Mafi.Core.Population;
using Mafi.Core.Prototypes;
using Mafi.Core.Vehicles.Trucks;
using Mafi.Localization;

namespace COIExtended.Core.UserSettings
{
    internal class UserSettingsModificationsData : IModData
    {
        /// <summary>
        /// Fractions of the averaged map grid size used as the distance for each disease, rising by
        /// 0.1 from Disease1 to Disease6.
        /// </summary>
        private const float DISEASE1_UNLOCK_DISTANCE = 0.3f;
        private const float DISEASE2_UNLOCK_DISTANCE = 0.4f;
        private const float DISEASE3_UNLOCK_DISTANCE = 0.5f;
        private const float DISEASE4_UNLOCK_DISTANCE = 0.6f;
        private const float DISEASE5_UNLOCK_DISTANCE = 0.7f;
        private const float DISEASE6_UNLOCK_DISTANCE = 0.8f;

        /// <summary>
        /// Order matters: introduceNewDiseases must run before scaleDiseasesToMapSize, because its
        /// GetOrThrow for Disease6 would otherwise throw.
        /// </summary>
        public void RegisterData(ProtoRegistrator registrator)
        {
            ProtosDb db = registrator.PrototypesDb;

            // Adjust Shipyard Capacity
            adjustShipyardCapacityTo(ModSettingsDb.Instance.GetInnerSettingValue<ModSettingInt>(Ids.Settings.ShipyardCargoCapacityQuantity).Value, registrator.PrototypesDb);

            // New Diseases
            introduceNewDiseases(db);

            // Scale Diseases to Map Size
            scaleDiseasesToMapSize(db);

            // Increase max shaft throughput 
            adjustMaxShaftThroughput(registrator);

            // These last two steps read dropdown settings and map the selected option text to a
            // multiplier for each matching proto.
            adjustVehicleCargoPickupDuration(registrator);

            adjustOreSortingPlantModifications(registrator);
        }

        private static void adjustVehicleCargoPickupDuration(ProtoRegistrator registrator)
        {
            var truckProtos = registrator.PrototypesDb.All<TruckProto>();
            string[] options = ModSettingsDb.Instance.GetInnerSettingValue<ModSettingDropdown>(Ids.Settings.VehicleCargoPickupDuration).Options;
            // Value is used as an index into Options, so the loop below depends on it staying
            // inside the array.
            int selectedIndex = ModSettingsDb.Instance.GetInnerSettingValue<ModSettingDropdown>(Ids.Settings.VehicleCargoPickupDuration).Value;

            foreach (TruckProto truckProto in truckProtos)
            {
                // The switch matches the option's display text, so any unrecognised text falls to
                // default and leaves the duration unchanged. For example, a 20-tick pickup becomes
                // 1 tick for Instant, 10 for Fast, 40 for Slow and 80 for Slowest.
                switch (options[selectedIndex])
                {
                    case "Instant":
                        truckProto.SetPrivateProperty<Duration>(nameof(truckProto.CargoPickupDuration), Duration.OneTick);
                        break;
                    case "Fast":
                        truckProto.SetPrivateProperty<Duration>(nameof(truckProto.CargoPickupDuration), truckProto.CargoPickupDuration / 2);
                        break;
                    case "Normal":
                        // Normal writes the current value back, so the duration stays as it is.
                        truckProto.SetPrivateProperty<Duration>(nameof(truckProto.CargoPickupDuration), truckProto.CargoPickupDuration);
                        break;
                    case "Slow":
                        truckProto.SetPrivateProperty<Duration>(nameof(truckProto.CargoPickupDuration), truckProto.CargoPickupDuration * 2);
                        break;
                    case "Slowest":
                        truckProto.SetPrivateProperty<Duration>(nameof(truckProto.CargoPickupDuration), truckProto.CargoPickupDuration * 4);
                        break;
                    default:
                        break;
                }
            }
        }

        private static void adjustOreSortingPlantModifications(ProtoRegistrator registrator)
        {
            var oreSortingPlantProtos = registrator.PrototypesDb.All<OreSortingPlantProto>();
            string[] capacityOptions = ModSettingsDb.Instance.GetInnerSettingValue<ModSettingDropdown>(Ids.Settings.OreSortingPlantBaseCapacity).Options;
            int capacityIndex = ModSettingsDb.Instance.GetInnerSettingValue<ModSettingDropdown>(Ids.Settings.OreSortingPlantBaseCapacity).Value;

            string[] durationOptions = ModSettingsDb.Instance.GetInnerSettingValue<ModSettingDropdown>(Ids.Settings.OreSortingPlantSortingDuration).Options;
            int durationIndex = ModSettingsDb.Instance.GetInnerSettingValue<ModSettingDropdown>(Ids.Settings.OreSortingPlantSortingDuration).Value;

            foreach (OreSortingPlantProto oreSortingPlantProto in oreSortingPlantProtos)
            {
                // The same factor goes to the input buffer, the output buffers and the truck
                // acceptance threshold, which keeps them in proportion. For example, an input
                // buffer of 400 becomes 100 for Tiny, 200 for Small and 1600 for Mega.
                switch (capacityOptions[capacityIndex])
                {
                    case "Tiny":
                        oreSortingPlantProto.SetPrivateProperty<Quantity>(nameof(oreSortingPlantProto.InputBufferCapacity), (oreSortingPlantProto.InputBufferCapacity.Value / 4).Quantity());
                        oreSortingPlantProto.SetPrivateProperty<Quantity>(nameof(oreSortingPlantProto.OutputBuffersCapacity), (oreSortingPlantProto.OutputBuffersCapacity.Value / 4).Quantity());
                        oreSortingPlantProto.SetPrivateProperty<Quantity>(nameof(oreSortingPlantProto.AcceptAllTrucksUntilFreeCapacity), (oreSortingPlantProto.AcceptAllTrucksUntilFreeCapacity.Value / 4).Quantity());
                        break;
                    case "Small":
                        oreSortingPlantProto.SetPrivateProperty<Quantity>(nameof(oreSortingPlantProto.InputBufferCapacity), (oreSortingPlantProto.InputBufferCapacity.Value / 2).Quantity());
                        oreSortingPlantProto.SetPrivateProperty<Quantity>(nameof(oreSortingPlantProto.OutputBuffersCapacity), (oreSortingPlantProto.OutputBuffersCapacity.Value / 2).Quantity());
                        oreSortingPlantProto.SetPrivateProperty<Quantity>(nameof(oreSortingPlantProto.AcceptAllTrucksUntilFreeCapacity), (oreSortingPlantProto.AcceptAllTrucksUntilFreeCapacity.Value / 2).Quantity());
                        break;
                    case "Default":
                        break;
                    case "Mega":
                        oreSortingPlantProto.SetPrivateProperty<Quantity>(nameof(oreSortingPlantProto.InputBufferCapacity), (oreSortingPlantProto.InputBufferCapacity.Value * 4).Quantity());
                        oreSortingPlantProto.SetPrivateProperty<Quantity>(nameof(oreSortingPlantProto.OutputBuffersCapacity), (oreSortingPlantProto.OutputBuffersCapacity.Value * 4).Quantity());
                        oreSortingPlantProto.SetPrivateProperty<Quantity>(nameof(oreSortingPlantProto.AcceptAllTrucksUntilFreeCapacity), (oreSortingPlantProto.AcceptAllTrucksUntilFreeCapacity.Value * 4).Quantity());
                        break;
                    case "Infinite":
                        // Infinite does not scale the originals; it replaces all three values with
                        // one fixed quantity.
                        oreSortingPlantProto.SetPrivateProperty<Quantity>(nameof(oreSortingPlantProto.InputBufferCapacity), 214748364.Quantity());
                        oreSortingPlantProto.SetPrivateProperty<Quantity>(nameof(oreSortingPlantProto.OutputBuffersCapacity), 214748364.Quantity());
                        oreSortingPlantProto.SetPrivateProperty<Quantity>(nameof(oreSortingPlantProto.AcceptAllTrucksUntilFreeCapacity), 214748364.Quantity());
                        break;
                    default:
                        break;
                }

                // Duration and QuantityPerDuration change together. Fast halves the duration and
                // doubles the quantity, while Slow and Slowest lengthen the duration by 2 or 4 and
                // divide the quantity by the same factor. For example, a duration of 10 with
                // quantity 6 becomes 5 with 12 under Fast.
                switch (durationOptions[durationIndex])
                {
                    case "Instant":
                        // Instant pairs a one-tick duration with a fixed 10000 quantity per step
                        // rather than scaling the original.
                        oreSortingPlantProto.SetPrivateProperty<Duration>(nameof(oreSortingPlantProto.Duration), Duration.OneTick);
                        oreSortingPlantProto.SetPrivateProperty<Quantity>(nameof(oreSortingPlantProto.QuantityPerDuration), 10000.Quantity());
                        break;
                    case "Fast":
                        oreSortingPlantProto.SetPrivateProperty<Duration>(nameof(oreSortingPlantProto.Duration), oreSortingPlantProto.Duration / 2);
                        oreSortingPlantProto.SetPrivateProperty<Quantity>(nameof(oreSortingPlantProto.QuantityPerDuration), (oreSortingPlantProto.QuantityPerDuration.Value * 2).Quantity());
                        break;
                    case "Default":
                        break;
                    case "Slow":
                        oreSortingPlantProto.SetPrivateProperty<Duration>(nameof(oreSortingPlantProto.Duration), oreSortingPlantProto.Duration * 2);
                        oreSortingPlantProto.SetPrivateProperty<Quantity>(nameof(oreSortingPlantProto.QuantityPerDuration), (oreSortingPlantProto.QuantityPerDuration.Value / 2).Quantity());
                        break;
                    case "Slowest":
                        oreSortingPlantProto.SetPrivateProperty<Duration>(nameof(oreSortingPlantProto.Duration), oreSortingPlantProto.Duration * 4);
                        oreSortingPlantProto.SetPrivateProperty<Quantity>(nameof(oreSortingPlantProto.QuantityPerDuration), (oreSortingPlantProto.QuantityPerDuration.Value / 4).Quantity());
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Every shipyard proto receives the same absolute capacity from the integer setting, which
        /// replaces its original value instead of scaling it.
        /// </summary>
        private void adjustShipyardCapacityTo(int newCapacity, ProtosDb protosDb)
        {
            var shipyardProtos = protosDb.All<ShipyardProto>();

            foreach (ShipyardProto shipyardProto in shipyardProtos)
            {
                shipyardProto.SetPrivateProperty<Quantity>(nameof(shipyardProto.CargoCapacity), newCapacity.Quantity());
            }
        }

        private void scaleDiseasesToMapSize(ProtosDb protosDb)
        {
            // GetOrThrow makes this step fail if any of the six disease protos is missing,
            // including Disease6, which only exists after introduceNewDiseases.
            DiseaseProto disease1 = protosDb.GetOrThrow<DiseaseProto>(new Proto.ID("Disease1"));
            DiseaseProto disease2 = protosDb.GetOrThrow<DiseaseProto>(new Proto.ID("Disease2"));
            DiseaseProto disease3 = protosDb.GetOrThrow<DiseaseProto>(new Proto.ID("Disease3"));
            DiseaseProto disease4 = protosDb.GetOrThrow<DiseaseProto>(new Proto.ID("Disease4"));
            DiseaseProto disease5 = protosDb.GetOrThrow<DiseaseProto>(new Proto.ID("Disease5"));
            DiseaseProto disease6 = protosDb.GetOrThrow<DiseaseProto>(new Proto.ID("Disease6"));

            // Averages the two grid dimensions using integer division. For example, sizes 5 and 4
            // give 4, so Disease1 gets ceil(4 × 0.3) = 2 and Disease6 gets ceil(4 × 0.8) = 4.
            int distance = (MapGeneratorConfig.Instance.MapGridSizeX + MapGeneratorConfig.Instance.MapGridSizeY) / 2;

            // CeilToInt rounds each product up to the next whole number; a distance of 0 gives 0
            // for all six diseases.
            disease1.SetNewDistance(MafiMath.CeilToInt((float)distance * DISEASE1_UNLOCK_DISTANCE));
            disease2.SetNewDistance(MafiMath.CeilToInt((float)distance * DISEASE2_UNLOCK_DISTANCE));
            disease3.SetNewDistance(MafiMath.CeilToInt((float)distance * DISEASE3_UNLOCK_DISTANCE));
            disease4.SetNewDistance(MafiMath.CeilToInt((float)distance * DISEASE4_UNLOCK_DISTANCE));
            disease5.SetNewDistance(MafiMath.CeilToInt((float)distance * DISEASE5_UNLOCK_DISTANCE));
            disease6.SetNewDistance(MafiMath.CeilToInt((float)distance * DISEASE6_UNLOCK_DISTANCE));
        }

        private void introduceNewDiseases(ProtosDb protosDb)
        {
            // This ID must match the string that scaleDiseasesToMapSize looks up, or that lookup
            // throws.
            Proto.ID disease6ProtoId = new Proto.ID("Disease6");

            // The display name is built from the ID with the text Unknown, the description is left
            // empty, and the proto goes straight into the database.
            protosDb.Add(new DiseaseProto(disease6ProtoId, Proto.CreateStr(disease6ProtoId, "Unknown"), LocStr.Empty, 30.Percent(), 0.6.Percent(), 9, 2000));
        }

        private void adjustMaxShaftThroughput(ProtoRegistrator registrator)
        {
            // Reflection writes the static field by its string name, so the new limit applies to
            // ShaftManager as a whole rather than to any proto; 288000 kW is 288 MW.
            ReflectionExtensions.SetPrivateStaticField(typeof(ShaftManager), "MAX_SHAFT_THROUGHPUT", MechPower.FromKw(288000));
        }
    }
}
