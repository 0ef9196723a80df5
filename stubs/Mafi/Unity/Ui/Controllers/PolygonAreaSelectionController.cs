// Stand-in for the game's area editing tool (not the game's code): the area under edit and the
// longest edge it may get.
using System;
using System.Runtime.CompilerServices;
using Mafi.Core.Terrain;

namespace Mafi.Unity.Ui.Controllers
{
    public class PolygonAreaSelectionController
    {
        public Option<PolygonTerrainArea2i> AreaUnderEdit { get; private set; }
        public Fix32 MaxEdgeSize { get; private set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void BeginEdit(PolygonTerrainArea2i area, Fix32 maxEdgeSize, Action onEditEnd, Action onReopen, Action<PolygonTerrainArea2i> onAreaChanged)
        {
            AreaUnderEdit = area;
            MaxEdgeSize = maxEdgeSize;
            Log.Info($"Editing area: edges up to {maxEdgeSize} tiles");
        }
    }
}
