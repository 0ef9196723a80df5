// Stand-in for the game's input (not the game's code): the controller of a window; activating it
// shows the window (built through the resolver when first shown), deactivating hides it.
using Mafi.Unity.UiToolkit.Library;

namespace Mafi.Unity.InputControl
{
    public abstract class WindowController<T> : IUnityInputController where T : Window
    {
        private readonly ControllerContext m_context;
        private T m_window;

        public ControllerConfig Config { get; }

        protected WindowController(ControllerContext controllerContext, ControllerConfig? config = null)
        {
            m_context = controllerContext;
            Config = config ?? ControllerConfig.Window;
        }

        public T Window => m_window ??= (T)m_context.Resolver.Instantiate(typeof(T));

        public bool IsActive { get; private set; }

        public virtual void Activate()
        {
            IsActive = true;
            m_context.UiRoot.Show(Window);
        }

        public virtual void Deactivate()
        {
            IsActive = false;
            m_context.UiRoot.Hide(Window);
        }

        public virtual bool InputUpdate() => false;

        /// <summary>Asks the input manager to activate this controller.</summary>
        protected void ActivateSelf() => m_context.InputManager.ActivateNewController(this);
    }
}
