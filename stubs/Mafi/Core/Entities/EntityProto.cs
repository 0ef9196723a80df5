// Stand-in for the game's layout entities (not the game's code): a layout keeps the lines it was parsed from.
using System;
using System.Linq;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Prototypes;

namespace Mafi.Core.Entities
{
    /// <summary>A prototype of something the player can place.</summary>
    public class EntityProto : Proto
    {
        public EntityProto(ID id, Str strings) : base(id, strings) { }
    }
}
