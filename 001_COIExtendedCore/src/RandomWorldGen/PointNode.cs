using System;
using System.Drawing;

namespace COIExtended.Core.RandomWorldGen;

public readonly partial struct PointNode
{
    /// <summary>
    /// Creates a point at (x, y), rounded to the nearest grid unit. Without an id it takes the
    /// next one from the counter (Home gets 0 after ResetNextId); copies pass their own id to keep it.
    /// </summary>
    public PointNode(float x, float y, int sectorId, int depthLevel, int[] connections = null, int? id = null)
    {
        Id = id ?? nextId++;
        Location = new Point((int)Math.Round(x), (int)Math.Round(y));
        SectorId = sectorId;
        DepthLevel = depthLevel;
        Connections = connections ?? Array.Empty<int>();
    }
}
