// Stand-in for the game's prototype database (not the game's code).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mafi.Core.Prototypes
{
    /// <summary>A category of the game's toolbar.</summary>
    public class ToolbarCategoryProto : Proto
    {
        public ToolbarCategoryProto(ID id, Str strings) : base(id, strings) { }
    }
}
