// Stand-in for the game's unity points (not the game's code).
namespace Mafi.Core.Population
{
    public interface IUpointsManager
    {
        Upoints Quantity { get; }
    }
}
