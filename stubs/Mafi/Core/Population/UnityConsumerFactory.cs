// Stand-in for the game's unity (not the game's code): makes the consumers of unity for entities.
namespace Mafi.Core.Population
{
    public class UnityConsumerFactory : IUnityConsumerFactory
    {
    }
}
