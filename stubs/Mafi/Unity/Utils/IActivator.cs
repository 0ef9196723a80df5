// Stand-in for the game's UI (not the game's code): switches something (a renderer) on and off.
namespace Mafi.Unity.Utils
{
    public interface IActivator
    {
        bool IsActive { get; }
        void ActivateIfNotActive();
        void DeactivateIfActive();
    }
}
