// Stand-in for the game's power grid (not the game's code): a generator's registration with the grid.
namespace Mafi.Core.Factory.ElectricPower
{
    public interface IElectricityGeneratorRegistrator
    {
        /// <summary>A surplus generator is used only when the others can't meet the demand.</summary>
        bool IsSurplusGenerator { get; set; }
    }
}
