/*
 * Adds a synfuel-burning copy of the base T1 diesel locomotive to the prototype database. It
 * reuses the T1 diesel costs and sound assets and keeps the T1 length, mass and physics values.
 * The fuel tank takes liquid synfuel and emits polluted air. After db.Add returns the proto, the
 * icon on its graphics object is overwritten through private-property setters, so the side-view
 * icon path passed to the constructor is not the one that remains.
 */
using Mafi;
using static Mafi.Base.Costs.Trains;
using Mafi.Base.Prototypes.Trains;
using Mafi.Core;
using Mafi.Core.Entities;
using Mafi.Core.Entities.Dynamic;
using Mafi.Core.Mods;
using Mafi.Core.Prototypes;
using Mafi.Core.Products;
using Mafi.Core.Trains;
using COIExtended.Core.Prototypes.Vehicles;
using BaseIds = Mafi.Base.Ids;

namespace COIExtended.Core.Prototypes.Trains;

internal class ExtraLocomotivesData : IModData
{
    /// <summary>
    /// Rolling resistance coefficient passed as the C argument of the synfuel T1 locomotive.
    /// </summary>
    public static readonly Fix32 ROLLING_RESISTANCE_C_T1 = 4;
    /// <summary>
    /// Taken from ExtraTrucksData, so synfuel trucks and this locomotive share one pollution ratio,
    /// and changing it there changes both.
    /// </summary>
    public static readonly Percent SYNFUEL_POLLUTION_RATIO = ExtraTrucksData.SYNFUEL_POLLUTION_RATIO;

    public void RegisterData(ProtoRegistrator registrator) 
    {
        ProtosDb db = registrator.PrototypesDb;
        
        // Every sound and the asset bundle point at the base T1 diesel audio, so this locomotive
        // sounds the same as the diesel one.
        LocoSoundSpecs sounds = LocomotivesData.CreateLocoSounds(
        FalloffRadius: SoundFalloff.Medium,
        Engine1Sound: "Assets/Base/Trains/Audio/LocoT1Diesel/LocoT1Diesel-EngineIdle.ogg",
        Engine2Sound: "Assets/Base/Trains/Audio/LocoT1Diesel/LocoT1Diesel-EngineHigh.ogg",
        HornSound: "Assets/Base/Trains/Audio/LocoT1Diesel/LocoT1Diesel-Horn.ogg",
        WheelRollingSound: "Assets/Base/Trains/Audio/Shared-WheelRollingNoise01.ogg",
        WheelScrappingLoudSound: "Assets/Base/Trains/Audio/Shared-BrakingSqueal01.ogg",
        WheelScrappingShortSound: "Assets/Base/Trains/Audio/Shared-AirBrakePuff01.ogg",
        AssetBundleName: "Assets/Base/Trains/Audio/LocoT1Diesel");

        //reskin of T1 loco with synfuel liquid as the fuel product instead
        LocomotiveProto synfuelLocoT1Proto = db.Add(
            new LocomotiveProto(
			    id: Ids.Trains.LocomotiveT1SynfuelLiquid,
                strings: Proto.CreateStr(
                    id: Ids.Trains.LocomotiveT1SynfuelLiquid,
                    name: "Synfuel locomotive"),
			    costs: LocomotiveT1Diesel.MapToEntityCosts(registrator),
			    fuelTankOption: new LocomotiveFuelTankProto(
				    BaseIds.Trains.GetFuelTankId(Ids.Trains.LocomotiveT1SynfuelLiquid, Ids.Products.SynfuelLiquid),
				    db.GetOrThrow<ProductProto>(Ids.Products.SynfuelLiquid),
				    pollutantOption: db.GetOrThrow<ProductProto>(BaseIds.Products.PollutedAir),
				    SYNFUEL_POLLUTION_RATIO,
				    capacity: new Quantity(48),
			        fuelBurnDelay: 72.Minutes(),
                    refuelDelay: 4.Minutes(),
			        maxFuelConsumptionPerTick: Quantity.One,
			        0.05.Upoints(),
  			        4.Upoints()),

		length: TrainCarBaseProto.T1_CAR_LENGTH,
		width: 2.5.Meters(),
		height: 1.8.Meters(),
		maxSpeed: 88.Kmh(),
		emptyMass: 50,
		fullMass: 55,
		loadedMass: 275,
		C: ROLLING_RESISTANCE_C_T1,
		angResistance: 8,
		mu: 2,
		throttledResistance: 8,
		6,
		power: 660.KwMech(),
		tractiveEffort: 220,
		buildDuration: 60.Seconds(),
		defaultThrottle: 100.Percent(),
		//base game gfx are overwritten below
		gfx: new LocomotiveProto.Gfx(
			locoPrefab: "Assets/Base/Trains/LocoT1Diesel.prefab",
			TrainCarBaseProto.T1_CAR_WIDTH_METERS,
			TrainCarBaseProto.T1_CAR_HEIGHT_METERS,
			smokeHeight: 0.46f,
			color: new TrainColor(Ids.Colors.SynfuelPrimary, Ids.Colors.SynfuelSecondary),
			bogieWheelDiameter: 10.0f,
			iconPath: "Assets/Icons/LocomotiveT1SynfuelLiquidSide.png",
			bogieFront: "FrontBogie",
			bogieRear: "RearBogie",
			couplerFront: "FrontCoupler",
			couplerRear: "RearCoupler",
			brakePad: "",
			bogieAnchorRods: "",
			bogieAnchorRodsDownAngle: 0.0f,
			bogieAnchorRodsUpAngle: 0.0f,
			wheel: "wheel",
			exhaustParticles: new VehicleExhaustParticlesSpec(
                new string[] { "Exhaust" },
                burstEmitRateScalar: 10f, 
                burstInitialSpeed: 10.0f, 
                burstSpeedSpread: 80.0f, 
                ambientMaxInitialHorizontalSpeed: 4.0f, 
                ambientVerticalSpeed: 7.0f),
            showTiltingOnTheSpot: false,
            hasBogieWheels: false,
            lerpBogiesWheelsApartZOffsetForced: 0.25f,
            lerpBogiesWheelsApartZOffsetScalar: 1f,
            actualWheelDiameterDecimal: default(Percent),
            gfxSuffix: "sign",
            sounds)));
		
        // The Gfx object only exists once the constructor has run, so its icon is changed here
        // rather than in the arguments above.
        LocomotiveProto.Gfx graphics = synfuelLocoT1Proto.Graphics;
        // Replaces the side-view icon path given to the constructor with
        // LocomotiveT1SynfuelLiquid.png. The property is addressed by a string name, so it must
        // match the game's Gfx member exactly.
        graphics.SetPrivateProperty<string>("IconPath", "Assets/Icons/LocomotiveT1SynfuelLiquid.png");
        // Set together with IconPath above so that both values describe the same custom icon.
        graphics.SetPrivateProperty<bool>("IconIsCustom", true);
	}
}
