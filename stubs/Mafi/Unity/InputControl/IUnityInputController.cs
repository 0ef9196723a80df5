// Stand-in for the game's input (not the game's code): a controller that the input manager activates.
namespace Mafi.Unity.InputControl
{
    public interface IUnityInputController
    {
        void Activate();
        void Deactivate();
        /// <summary>Handles the keys held now; true when it used them.</summary>
        bool InputUpdate();
    }
}
