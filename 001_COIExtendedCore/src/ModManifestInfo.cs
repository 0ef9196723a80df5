/*
 * Holds the mod's manifest as compile-time constants: identity, version, DLLs, entry class,
 * descriptions, game version range, save-game flags and dependency lists. Because they are const,
 * referencing code gets the values built in, so a change needs a rebuild.
 */
namespace COIExtended.Core;

public static class ModManifestInfo
{
    public const string Id = "COIExtended-Core";
    public const string Version = "1.1.7";
    /// <summary>
    /// One comma-separated string naming two DLLs: the Harmony library first, then this mod's own
    /// assembly.
    /// </summary>
    public const string PrimaryDlls = "0Harmony.dll,COIExtended.Core.dll";
    public const string DisplayName = "COIExtended-Core";
    public const string DescriptionShort = "Main overhaul mod for Captain of Industry. Adds lithium, batteries, fusion, satellites, synfuel, fishing, overclocking, and late-game content.";
    public const string DescriptionLong = "The Core pack merges and supersedes all legacy COIExtended modlets into a single late-game overhaul. Adds full lithium and battery chemistry, silicon recovery, isotope enrichment, heavy water, and deuterium extraction. Introduces fusion power with a D-T fuel cycle, orbital satellites with network simulation and ground receivers, and a complete synfuel chain with new vehicles and fuel stations. Expands the world with variable mines, fracking wells, fishing docks, fish farms, canning, and new event tuning. Includes 10-300% machine overclocking, Maintenance Depot IV, a revised research tree, and a persistent in-game Mod Settings menu with dozens of configurable options.";
    public const string Authors = "Ixdaria";
    public const string Links = "https://coie.example/releases,https://discord.gg/INVITE_CODE";
    /// <summary>
    /// The minimum and highest verified game versions hold the same value, so the supported range
    /// is a single release.
    /// </summary>
    public const string MinGameVersion = "0.8.2b";
    public const string MaxVerifiedGameVersion = "0.8.2b";
    public const bool NonLockingDllLoad = false;
    /// <summary>
    /// The mod can be added to an existing save but not removed from one.
    /// </summary>
    public const bool CanAddToSavedGame = true;
    public const bool CanRemoveFromSavedGame = false;
    public const string ModDependencies = "";
    public const string OptionalModDependencies = "";
    public const string IncompatibleMods = "";
    public const string PrimaryModClassName = "CoreModExtended";
}
