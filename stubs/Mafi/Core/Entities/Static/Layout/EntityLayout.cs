// Stand-in for the game's layout entities (not the game's code): a layout keeps the lines it was parsed from.
using System;
using System.Linq;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Prototypes;

namespace Mafi.Core.Entities.Static.Layout
{
    public class EntityLayout
    {
        public readonly ImmutableArray<string> Lines;

        public EntityLayout(ImmutableArray<string> lines) { Lines = lines; }

        public override string ToString() => string.Join(" / ", Lines.Select(l => l.Trim()));
    }
}
