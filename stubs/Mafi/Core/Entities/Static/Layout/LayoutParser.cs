// Stand-in for the game's layout entities (not the game's code): a layout keeps the lines it was parsed from.
using System;
using System.Linq;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Prototypes;

namespace Mafi.Core.Entities.Static.Layout
{
    public class LayoutParser
    {
        public EntityLayout ParseLayoutOrThrow(params string[] lines)
        {
            if (lines.Length == 0 || lines.Any(l => l.Length != lines[0].Length))
                throw new ArgumentException("Layout lines must be non-empty and of one length.");
            return new EntityLayout(ImmutableArray.Create(lines));
        }
    }
}
