// Stand-in for the game's unity categories (not the game's code): a proto holds what it was given.
using Mafi.Core.Prototypes;

namespace Mafi.Core.Population
{
    public class UpointsCategoryProto : Proto
    {
        public readonly string IconPath;
        public readonly UpointsStatsCategoryProto StatsCategory;

        public UpointsCategoryProto(ID id, string iconPath, UpointsStatsCategoryProto statsCategory) : base(id, CreateStr(id, id.Value))
        {
            IconPath = iconPath;
            StatsCategory = statsCategory;
        }
    }
}
