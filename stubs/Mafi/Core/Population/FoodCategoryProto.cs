// Stand-in for the game's food (not the game's code): a kind of food settlements want.
using Mafi.Core.Prototypes;

namespace Mafi.Core.Population
{
    public class FoodCategoryProto : Proto
    {
        public FoodCategoryProto(ID id, Str strings) : base(id, strings) { }
    }
}
