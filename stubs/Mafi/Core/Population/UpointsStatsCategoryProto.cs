// Stand-in for the game's unity statistics (not the game's code): a group that unity stats are shown in.
using Mafi.Core.Prototypes;

namespace Mafi.Core.Population
{
    public class UpointsStatsCategoryProto : Proto
    {
        public UpointsStatsCategoryProto(ID id, Str strings) : base(id, strings) { }
    }
}
