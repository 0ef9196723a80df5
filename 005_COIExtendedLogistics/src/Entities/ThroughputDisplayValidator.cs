/*
 * Validates placement of throughput display entities and prepares the transports they sit on.
 * CanAdd lets any other prototype through. For a display it runs CanBuildCounterAt, which rejects
 * off-map or low ocean tiles, accepts an empty tile, and accepts an occupying transport only if a
 * mini zipper fits there and a port type matches. The accepted placement result is kept in
 * m_lastCanAddResult until PrepareForAdd uses it to cut the transport, so CanAdd must run before
 * PrepareForAdd for the same request. Create builds the pooled add request, whose collision filter
 * ignores transports and pillars.
 */
using System;
using Mafi;
using Mafi.Core;
using Mafi.Core.Entities;
using Mafi.Core.Entities.Static;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Entities.Validators;
using Mafi.Core.Factory.Transports;
using Mafi.Core.Terrain;
using COIExtended.Logistics.Prototypes;
using Mafi.Localization;
using Mafi.Serialization;

namespace COIExtended.Logistics.Entities;

[GlobalDependency(RegistrationMode.AsEverything, false)]
public class ThroughputDisplayValidator : IEntityAdditionValidator<LayoutEntityAddRequest>, IFactory<ThroughputDisplayProto, EntityAddRequestData, LayoutEntityAddRequest>
{
    private readonly TransportsManager m_transportsManager;
    private readonly TerrainManager m_terrain;
    private readonly TerrainOccupancyManager m_occupancyManager;
    private readonly TransportsConstructionHelper m_constructionHelper;
    /// <summary>
    /// Null when the last checked request was not a display, was rejected, or landed on an empty
    /// tile; PrepareForAdd then does nothing.
    /// </summary>
    private CanPlaceMiniZipperAtResult? m_lastCanAddResult;

    public EntityValidatorPriority Priority => EntityValidatorPriority.Default;

    public ThroughputDisplayValidator(
        TransportsManager transportsManager,
        TerrainManager terrainManager,
        TerrainOccupancyManager occupancyManager,
        TransportsConstructionHelper constructionHelper)
    {
        m_transportsManager = transportsManager;
        m_terrain = terrainManager;
        m_occupancyManager = occupancyManager;
        m_constructionHelper = constructionHelper;
    }

    public EntityValidationResult CanAdd(LayoutEntityAddRequest addRequest)
    {
        // Reset validation state
        m_lastCanAddResult = null;

        // Always allow if not our custom proto
        if (!(addRequest.Proto is ThroughputDisplayProto proto))
            return EntityValidationResult.Success;

        // A failed check returns the error and leaves m_lastCanAddResult null, so a later
        // PrepareForAdd cannot cut a transport for a rejected placement.
        if (!CanBuildCounterAt(proto, addRequest.Transform.Position, out var result, out var error))
        {
            return EntityValidationResult.CreateError(error);
        }

        m_lastCanAddResult = result;
        return EntityValidationResult.Success;
    }

    [DoNotSave(0, null)]
    public Predicate<EntityId> IgnorePillarsPredicate { get; private set; }

    public bool CanBuildCounterAt(
        ThroughputDisplayProto proto,
        Tile3i position,
        out CanPlaceMiniZipperAtResult? result,
        out LocStrFormatted error)
    {
        // Check bounds
        if (m_terrain.IsOffLimitsOrInvalid(position.Tile2i))
        {
            error = Tr.AdditionError__OutsideOfMap;
            result = null;
            return false;
        }

        // Check for ocean tiles
        if (m_terrain.IsOcean(m_terrain.GetTileIndex(position.Tile2i)) && position.Z < 1)
        {
            // Only ocean tiles at Z below 1 are rejected; for example, a display at Z 0 on ocean
            // fails here, while one at Z 1 goes on to the occupancy check.
            error = Tr.AdditionError__OceanNotAllowed;
            result = null;
            return false;
        }

        // Check occupancy
        if (!m_occupancyManager.TryGetOccupyingEntityAt(position, out IStaticEntity entity, IgnorePillarsPredicate))
        {
            // An unoccupied tile is valid with no placement result, so nothing is cut later.
            error = LocStrFormatted.Empty;
            result = null;
            return true;
        }

        // Check for transport conflicts
        if (!(entity is Transport transport))
        {
            error = Tr.TrAdditionError__Blocked.Format(entity.GetTitle());
            result = null;
            return false;
        }

        CanPlaceMiniZipperAtResult canPlaceResult = default;
        if (!m_constructionHelper.CanPlaceMiniZipperAt(transport, position, out canPlaceResult, out error))
        {
            result = null;
            return false;
        }

        // Check if proto's port types match transport
        bool matchFound = false;
        // Any single port sharing the transport's allowed product type is enough; a prototype with
        // no ports never matches and is rejected.
        foreach (var port in proto.Ports)
        {
            if (port.Shape.AllowedProductType == transport.Prototype.PortsShape.AllowedProductType)
            {
                matchFound = true;
                break;
            }
        }

        if (!matchFound)
        {
            error = Tr.TrAdditionError__TypesNoMatch;
            result = null;
            return false;
        }

        result = canPlaceResult;
        return true;
    }

    public void PrepareForAdd()
    {
        if (m_lastCanAddResult.HasValue)
        {
            // Cleared after use so one validation cuts the transport at most once.
            m_transportsManager.CutOutTransportForMiniZipper(m_lastCanAddResult.Value);
            m_lastCanAddResult = null;
        }
    }

    public LayoutEntityAddRequest Create(ThroughputDisplayProto proto, EntityAddRequestData data)
    {
        // When the caller supplies its own collision filter, an entity is ignored if either that
        // filter or the transports-and-pillars rule ignores it; otherwise only the latter applies.
        return LayoutEntityAddRequest.GetPooledInstanceToCreateEntity(
            proto,
            new EntityAddRequestData(
                data.Transform,
                false,
                data.IgnoreForCollisions.HasValue
                    ? new Predicate<EntityId>(x => data.IgnoreForCollisions.ValueOrNull(x) || m_transportsManager.IgnoreTransportsAndPillars(x))
                    : new Predicate<EntityId>(x => m_transportsManager.IgnoreTransportsAndPillars(x)),
                data.RecordTileErrors)
        );
    }
}
