// Stand-in for the game's research labs (not the game's code): a lab that uses up lab equipment to
// make research progress; holds what it was given.
using Mafi.Core.Entities.Static;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Prototypes;

namespace Mafi.Core.Buildings.ResearchLab
{
    public class ResearchLabProto : StaticEntityProto
    {
        public readonly Electricity ElectricityConsumed;
        public readonly ProductQuantity ConsumedPerMonth;
        public readonly int StepsPerMonth;
        /// <summary>The unity category of the lab's workers.</summary>
        public readonly Mafi.Core.Population.UpointsCategoryProto UpointsCategory;

        public ResearchLabProto(ID id, Str strings, EntityLayout layout, EntityCosts costs, Electricity electricityConsumed,
            ProductQuantity consumedPerMonth, int stepsPerMonth, Gfx graphics, Mafi.Core.Population.UpointsCategoryProto upointsCategory = null)
            : base(id, strings, layout, costs, graphics)
        {
            ElectricityConsumed = electricityConsumed;
            ConsumedPerMonth = consumedPerMonth;
            StepsPerMonth = stepsPerMonth;
            UpointsCategory = upointsCategory;
        }
    }
}
