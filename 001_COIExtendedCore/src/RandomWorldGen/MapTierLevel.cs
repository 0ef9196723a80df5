/*
 * Six map tiers numbered 1 through 6, with Tier5Plus at 6.
 */
namespace COIExtended.Core.RandomWorldGen;

public enum MapTierLevel
{
    Tier1 = 1,
    Tier2 = 2,
    Tier3 = 3,
    Tier4 = 4,
    Tier5 = 5,
    Tier5Plus = 6
}
