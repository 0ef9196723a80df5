// Stand-in for the game's unity categories (not the game's code): a proto holds what it was given.
// A category is made for an entity and named after it; its own id is the entity's id prefixed, so
// the two do not clash in the protos db.
using Mafi.Core.Prototypes;

namespace Mafi.Core.Population
{
    public class UpointsCategoryProto : Proto
    {
        public readonly string IconPath;
        public readonly UpointsStatsCategoryProto StatsCategory;

        public UpointsCategoryProto(ID id, string iconPath, UpointsStatsCategoryProto statsCategory)
            : base(new ID("UpointsCategory_" + id.Value), CreateStr(id, id.Value))
        {
            IconPath = iconPath;
            StatsCategory = statsCategory;
        }
    }
}
