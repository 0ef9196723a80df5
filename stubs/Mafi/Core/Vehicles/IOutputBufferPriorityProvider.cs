// Stand-in for the game's vehicles (not the game's code): the priority trucks give an output buffer.
namespace Mafi.Core.Vehicles
{
    public interface IOutputBufferPriorityProvider
    {
        int GetPriority(IProductBuffer buffer);
    }
}
