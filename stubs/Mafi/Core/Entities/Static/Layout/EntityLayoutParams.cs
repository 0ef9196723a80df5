// Stand-in for the game's layout entities (not the game's code): what a layout is parsed with.
using System;
using System.Collections.Generic;
using System.Linq;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Prototypes;

namespace Mafi.Core.Entities.Static.Layout
{
    /// <summary>
    /// Only the typed settings are stored. Every argument of type object, such as the resolvers,
    /// tags and overrides, is accepted and then dropped.
    /// </summary>
    public class EntityLayoutParams
    {
        public static readonly EntityLayoutParams Default = new EntityLayoutParams();

        public readonly Predicate<LayoutTile> RequirementsCheckOverride;
        public readonly ImmutableArray<CustomLayoutToken> CustomTokens;
        public readonly bool DigUnderBuildingsRequiredToBuild;
        public readonly int? MaxGenericLayoutSizeOverride;
        public readonly ImmutableArray<KeyValuePair<char, int>> ExtraCustomTokens;
        public readonly bool OptionalTile;
        public readonly bool PortsCanOnlyConnectToTransports;

        /// <summary>The surface of the tiles that a token marks as hardened floor (none in the stand-in).</summary>
        public readonly Proto.ID HardenedFloorSurfaceId;

        public EntityLayoutParams(
            Predicate<LayoutTile> requirementsCheckOverride = null,
            IEnumerable<CustomLayoutToken> customTokens = null,
            bool digUnderBuildingsRequiredToBuild = false,
            object unreachableCellIdOverride = null,
            object systemTags = null,
            object standardResolver = null,
            object stackingHeightResolver = null,
            int? maxGenericLayoutSizeOverride = null,
            object layoutBufferOverride = null,
            IEnumerable<KeyValuePair<char, int>> extraCustomTokens = null,
            bool optionalTile = false,
            object layoutElevationOverride = null,
            object resolverForSpecialTokensOverride = null,
            bool portsCanOnlyConnectToTransports = false)
        {
            RequirementsCheckOverride = requirementsCheckOverride;
            CustomTokens = (customTokens ?? Enumerable.Empty<CustomLayoutToken>()).ToImmutableArray();
            DigUnderBuildingsRequiredToBuild = digUnderBuildingsRequiredToBuild;
            MaxGenericLayoutSizeOverride = maxGenericLayoutSizeOverride;
            ExtraCustomTokens = (extraCustomTokens ?? Enumerable.Empty<KeyValuePair<char, int>>()).ToImmutableArray();
            OptionalTile = optionalTile;
            PortsCanOnlyConnectToTransports = portsCanOnlyConnectToTransports;
        }
    }
}
