// Stand-in for the game's power grid (not the game's code): what gives power to the grid.
namespace Mafi.Core.Factory.ElectricPower
{
    public interface IElectricityGenerator
    {
        /// <summary>The most it can give now, and whether it can give any.</summary>
        Electricity GetCurrentMaxGeneration(out bool canGenerate);

        /// <summary>Gives as much as the grid takes, up to the current maximum; returns what it gave.</summary>
        Electricity GenerateAsMuchAs(Electricity freeCapacity, Electricity currentMaxGeneration);
    }
}
