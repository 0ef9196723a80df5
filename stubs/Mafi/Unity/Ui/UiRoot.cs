// Stand-in for the game's UI (not the game's code): the root that shown windows hang on. The host
// follows it to know what is open.
using System;
using System.Collections.Generic;
using Mafi.Unity.UiToolkit.Component;

namespace Mafi.Unity.Ui
{
    public class UiRoot
    {
        private readonly List<object> m_dependencies = new List<object>();

        /// <summary>Raised when a window is shown.</summary>
        public event Action<UiComponent> WindowShown;
        /// <summary>Raised when a window is hidden.</summary>
        public event Action<UiComponent> WindowHidden;

        /// <summary>A UI part that builds its components with the root (a window controller).</summary>
        public void AddDependency(object dependency) => m_dependencies.Add(dependency);

        public void Show(UiComponent window) => WindowShown?.Invoke(window);

        public void Hide(UiComponent window) => WindowHidden?.Invoke(window);
    }
}
