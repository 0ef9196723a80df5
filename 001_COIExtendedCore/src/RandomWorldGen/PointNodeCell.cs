using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace COIExtended.Core.RandomWorldGen;

/// <summary>
/// Represents a single point node in the random map generation system.
/// Immutable readonly struct containing point data including location, sector assignment,
/// depth level, and connections to other points.
/// </summary>
public readonly partial struct PointNode : IEquatable<PointNode>
{
    /// <summary>
    /// Static counter for generating unique point IDs.
    /// </summary>
    private static int nextId = 0;

    /// <summary>
    /// Gets the unique identifier for this point.
    /// </summary>
    public int Id { get; }

    /// <summary>
    /// Gets the sector identifier this point belongs to.
    /// </summary>
    public int SectorId { get; }

    /// <summary>
    /// Gets the depth level of this point.
    /// Depth 0 represents the starting point (Home).
    /// </summary>
    public int DepthLevel { get; }

    /// <summary>
    /// Gets the grid location of this point on the map.
    /// </summary>
    public Point Location { get; }

    /// <summary>
    /// Gets the array of connected point IDs for this point.
    /// </summary>
    public int[] Connections { get; }

    /// <summary>
    /// Checks if this point is connected to another point.
    /// </summary>
    /// <param name="other">The other point to check connection with.</param>
    /// <returns>True if this point connects to the other point.</returns>
    public bool ConnectsTo(PointNode other)
    {
        // This checks one direction only. The other node may not list this Id unless both sides
        // were updated.
        return Connections.Contains(other.Id);
    }

    /// <summary>
    /// Creates a new point with additional connection added.
    /// Preserves the Id from the current instance.
    /// </summary>
    /// <param name="connectionId">The ID of the point to connect to.</param>
    /// <returns>New PointNode instance with added connection.</returns>
    public PointNode AddConnection(int connectionId)
    {
        // Self-links and duplicate ids are ignored, and the same value is returned unchanged.
        if (connectionId == Id || Connections.Contains(connectionId))
            return this;

        // This is copy-on-write. The original array is never modified, so earlier copies of this
        // node keep their connections. The new id goes last.
        int[] newConnections = new int[Connections.Length + 1];
        Array.Copy(Connections, newConnections, Connections.Length);
        newConnections[Connections.Length] = connectionId;

        // Passing Id keeps identity across copies, which PointNodeCell's Id-based lookups and
        // removals depend on.
        return new PointNode(Location.X, Location.Y, SectorId, DepthLevel, newConnections, Id);
    }

    /// <summary>
    /// Creates a new point with connection removed.
    /// Preserves the Id from the current instance.
    /// </summary>
    /// <param name="connectionId">The ID of the point to remove connection from.</param>
    /// <returns>New PointNode instance with connection removed.</returns>
    public PointNode RemoveConnection(int connectionId)
    {
        // Every occurrence of the id is removed. An absent id still yields a new node with equal
        // contents.
        int[] newConnections = Connections.Where(id => id != connectionId).ToArray();
        return new PointNode(Location.X, Location.Y, SectorId, DepthLevel, newConnections, Id);
    }

    /// <summary>
    /// Checks if a specific point ID is connected to this point.
    /// </summary>
    /// <param name="connectionId">The ID of the point to check (must be valid positive integer)</param>
    /// <returns>True if the specified ID is in this point's connections</returns>
    public bool ConnectionExists(int connectionId)
    {
        return Connections.Contains(connectionId);
    }

    /// <summary>
    /// Checks if this point is in the same sector as another point.
    /// </summary>
    /// <param name="other">The other point to check.</param>
    /// <returns>True if both points are in the same sector.</returns>
    public bool IsInSameSector(PointNode other)
    {
        return SectorId == other.SectorId;
    }

    /// <summary>
    /// Checks if this point is deeper than the other point.
    /// </summary>
    /// <param name="other">The other point to compare.</param>
    /// <returns>True if this point has a higher depth level.</returns>
    public bool IsDeeperThan(PointNode other)
    {
        return DepthLevel > other.DepthLevel;
    }

    /// <summary>
    /// Creates a new point with modified location.
    /// Preserves the Id from the current instance.
    /// </summary>
    /// <param name="x">The new X coordinate</param>
    /// <param name="y">The new Y coordinate</param>
    /// <returns>New PointNode instance with updated location.</returns>
    public PointNode WithNewLocation(int x, int y)
    {
        return new PointNode(x, y, SectorId, DepthLevel, Connections, Id);
    }

    /// <summary>
    /// Creates a new point with modified sector ID.
    /// Preserves the Id from the current instance.
    /// </summary>
    /// <param name="sectorId">The new sector ID</param>
    /// <returns>New PointNode instance with updated sector.</returns>
    public PointNode WithNewSectorId(int sectorId)
    {
        return new PointNode(Location.X, Location.Y, sectorId, DepthLevel, Connections, Id);
    }

    /// <summary>
    /// Creates a new point with modified depth level.
    /// Preserves the Id from the current instance.
    /// </summary>
    /// <param name="depthLevel">The new depth level</param>
    /// <returns>New PointNode instance with updated depth.</returns>
    public PointNode WithNewDepthLevel(int depthLevel)
    {
        return new PointNode(Location.X, Location.Y, SectorId, depthLevel, Connections, Id);
    }

    /// <summary>
    /// Creates a new point with modified connections.
    /// Preserves the Id from the current instance.
    /// </summary>
    /// <param name="connections">The new connections array</param>
    /// <returns>New PointNode instance with updated connections.</returns>
    public PointNode WithNewConnections(int[] connections)
    {
        return new PointNode(Location.X, Location.Y, SectorId, DepthLevel, connections, Id);
    }

    /// <summary>
    /// Gets a null/empty point representing an invalid state.
    /// Uses int.MinValue for X,Y coordinates, -1 for SectorId, DepthLevel and Id,
    /// and an empty array for connections.
    /// </summary>
    public static readonly PointNode None = new PointNode(
        int.MinValue,
        int.MinValue,
        -1,
        -1,
        Array.Empty<int>(),
        -1
    );

    /// <summary>
    /// Checks if this point is the None/null instance.
    /// </summary>
    public bool IsEmpty => Equals(None);

    /// <summary>
    /// Compares this point to another for equality including connections.
    /// </summary>
    /// <param name="other">The other point to compare.</param>
    /// <returns>True if points are equal.</returns>
    public bool Equals(PointNode other)
    {
        // Equality covers every field, and Connections is compared in order. Two copies of one
        // point with different connections are not equal. IsEmpty therefore needs an exact match
        // with None.
        return Id == other.Id &&
               Location.Equals(other.Location) &&
               SectorId == other.SectorId &&
               DepthLevel == other.DepthLevel &&
               Connections.SequenceEqual(other.Connections);
    }

    /// <summary>
    /// Checks equality with another object.
    /// </summary>
    /// <param name="obj">The object to compare to.</param>
    /// <returns>True if objects are equal.</returns>
    public override bool Equals(object obj)
    {
        return obj is PointNode node && Equals(node);
    }

    /// <summary>
    /// Gets the hash code for this point.
    /// </summary>
    /// <returns>Hash code combining all properties.</returns>
    public override int GetHashCode()
    {
        // Connection order feeds the hash, matching the ordered SequenceEqual in Equals. Under
        // C#'s default unchecked arithmetic, the multiplications wrap instead of throwing.
        int hash = 17;
        hash = hash * 23 + Id.GetHashCode();
        hash = hash * 23 + Location.GetHashCode();
        hash = hash * 23 + SectorId.GetHashCode();
        hash = hash * 23 + DepthLevel.GetHashCode();
        foreach (int conn in Connections)
        {
            hash = hash * 23 + conn.GetHashCode();
        }
        return hash;
    }

    /// <summary>
    /// Equality operator for PointNode.
    /// </summary>
    /// <param name="left">Left operand.</param>
    /// <param name="right">Right operand.</param>
    /// <returns>True if points are equal.</returns>
    public static bool operator ==(PointNode left, PointNode right)
    {
        return left.Equals(right);
    }

    /// <summary>
    /// Inequality operator for PointNode.
    /// </summary>
    /// <param name="left">Left operand.</param>
    /// <param name="right">Right operand.</param>
    /// <returns>True if points are not equal.</returns>
    public static bool operator !=(PointNode left, PointNode right)
    {
        return !left.Equals(right);
    }

    /// <summary>
    /// Resets the counter for the next id. Used when regenerating the map
    /// </summary>
    public static void ResetNextId() { nextId = 0; }
}

/// <summary>
/// Represents a collection of PointNode objects within a shared cell/container.
/// Used for spatial organization of map points by sector.
/// </summary>
public class PointNodeCell
{
    /// <summary>
    /// Gets the list of points stored in this cell container.
    /// </summary>
    public IReadOnlyList<PointNode> Points { get; }

    /// <summary>
    /// Constructor that accepts an enumerable of points or null.
    /// </summary>
    /// <param name="points">An enumerable collection of PointNode objects to store in this cell.</param>
    public PointNodeCell(IEnumerable<PointNode> points = null)
    {
        // A null argument gives an empty list. ToList copies the input, so later changes to the
        // source do not reach this cell.
        List<PointNode> convertedPoints = points is not null ? points.ToList() : null;
        if (convertedPoints == null)
        {
            convertedPoints = new List<PointNode>();
        }

        // This is exposed read-only and changed only by building a new cell, so instances can be
        // shared.
        Points = convertedPoints;
    }

    /// <summary>
    /// Creates a new cell with an additional point added.
    /// </summary>
    /// <param name="point">The point to add to this cell.</param>
    /// <returns>A new PointNodeCell containing all original points plus the new one.</returns>
    public PointNodeCell AddPoint(PointNode point)
    {
        // Duplicates are not checked, so two points with the same Id can end up in one cell.
        var newPoints = new List<PointNode>(Points) { point };
        return new PointNodeCell(newPoints);
    }

    /// <summary>
    /// Creates a new cell with a specific point removed.
    /// </summary>
    /// <param name="point">The point to remove from this cell.</param>
    /// <returns>A new PointNodeCell containing all original points except the removed one.</returns>
    public PointNodeCell RemovePoint(PointNode point)
    {
        // Matching is by Id only. This removes every entry with that Id, including older copies
        // whose location or connections differ.
        var newPoints = Points.Where(p => p.Id != point.Id).ToList();
        return new PointNodeCell(newPoints);
    }

    /// <summary>
    /// Creates a new cell with a specific point removed by its ID.
    /// </summary>
    /// <param name="id">The ID of the point to remove from this cell.</param>
    /// <returns>A new PointNodeCell containing all original points except the removed one.</returns>
    public PointNodeCell RemovePointById(int id)
    {
        var newPoints = Points.Where(p => p.Id != id).ToList();
        return new PointNodeCell(newPoints);
    }

    /// <summary>
    /// Checks if this cell contains a point with the specified ID.
    /// </summary>
    /// <param name="point">The point to check for equality.</param>
    /// <returns>True if a point with matching ID exists in this cell.</returns>
    public bool ContainsPoint(PointNode point)
    {
        // Matching is by Id, not by full Equals, so a stale copy of a point still counts as
        // contained.
        return Points.Any(p => p.Id == point.Id);
    }

    /// <summary>
    /// Checks if this cell contains a point with the specified ID.
    /// </summary>
    /// <param name="pointId">The ID of the point to check for.</param>
    /// <returns>True if a point with matching ID exists in this cell.</returns>
    public bool ContainsPointId(int pointId)
    {
        return Points.Any(p => p.Id == pointId);
    }

    /// <summary>
    /// Finds points in this cell that are within a specified distance of a location.
    /// </summary>
    /// <param name="location">The location to search from.</param>
    /// <param name="maxDistance">The maximum distance.</param>
    /// <returns>Enumerable of points within the specified distance.</returns>
    public IEnumerable<PointNode> GetPointsWithinDistance(Point location, float maxDistance)
    {
        // The filter is lazy and runs again on each enumeration. Because Points never changes,
        // repeated enumeration gives the same result.
        return Points.Where(p =>
        {
            float dx = p.Location.X - location.X;
            float dy = p.Location.Y - location.Y;
            // Comparing squared distances avoids a square root, and the boundary is inclusive. For
            // example, dx = 3 and dy = 4 give 25, which passes for maxDistance = 5.
            return (dx * dx) + (dy * dy) <= maxDistance * maxDistance;
        });
    }
}
