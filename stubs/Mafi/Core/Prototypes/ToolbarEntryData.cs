// Stand-in for the game's prototype database (not the game's code).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mafi.Core.Prototypes
{
    public class ToolbarEntryData
    {
        public readonly ToolbarCategoryProto Category;

        public ToolbarEntryData(ToolbarCategoryProto category) { Category = category; }

        public override string ToString() => Category.Strings.Name.ToString();
    }
}
