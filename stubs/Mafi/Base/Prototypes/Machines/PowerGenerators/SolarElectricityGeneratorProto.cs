// Stand-in for the base game's solar panels (not the game's code): a proto holds what it was given.
using Mafi.Core.Entities.Static;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Prototypes;

namespace Mafi.Base.Prototypes.Machines.PowerGenerators
{
    public class SolarElectricityGeneratorProto : StaticEntityProto
    {
        public readonly Electricity OutputElectricity;

        public SolarElectricityGeneratorProto(ID id, Str strings, EntityLayout layout, EntityCosts costs, Electricity outputElectricity, Gfx graphics)
            : base(id, strings, layout, costs, graphics)
        {
            OutputElectricity = outputElectricity;
        }
    }
}
