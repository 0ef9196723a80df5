// Stand-in for the game's entity rendering (not the game's code): nothing is drawn; it keeps the
// highlights asked for, by id, so the host can print them.
using System.Collections.Generic;
using Mafi.Core.Entities;

namespace Mafi.Unity.Entities
{
    public class EntitiesRenderingManager
    {
        private ulong m_lastId;

        public readonly Dictionary<ulong, (IRenderedEntity Entity, ColorRgba Color)> Highlights = new Dictionary<ulong, (IRenderedEntity, ColorRgba)>();

        public ulong AddHighlight(IRenderedEntity entity, ColorRgba color)
        {
            Highlights.Add(++m_lastId, (entity, color));
            return m_lastId;
        }

        public void RemoveHighlight(ulong highlightId) => Highlights.Remove(highlightId);
    }
}
