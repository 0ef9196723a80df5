// Stand-in for the base game's research (not the game's code): the cost of a research node, in months.
namespace Mafi.Base.Prototypes.Research
{
    public static class ResearchCosts
    {
        public const int ConveyorBelts = 2;
        public const int ConveyorBeltsT2 = 4;
        public const int ConveyorBeltsT3 = 6;
        public const int IronSmeltingScrap = 2;
        public const int PipeTransports = 2;
        public const int PipeTransportsT2 = 4;
        public const int PipeTransportsT3 = 6;
        public const int Stacker = 3;
        public const int TransportsBalancing = 2;
        public const int TransportsLifts = 3;
        public const int VehicleAssembly3 = 10;
        public const int VehicleAssembly3H = 12;
    }
}
