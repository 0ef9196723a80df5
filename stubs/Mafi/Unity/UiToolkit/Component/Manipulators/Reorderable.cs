// Stand-in for the engine's drag-to-reorder behaviour (not its code): the host reorders by calling
// Move, which fires OnOrderChanged as a drag would.
using System;
using UnityEngine.UIElements;

namespace Mafi.Unity.UiToolkit.Component.Manipulators
{
    public class Reorderable
    {
        public readonly VisualElement Handle;
        public readonly bool HandleOnly;

        public event Action<int, int> OnOrderChanged;

        public Reorderable(VisualElement handle, bool handleOnly)
        {
            Handle = handle;
            HandleOnly = handleOnly;
        }

        public void Move(int oldIndex, int newIndex) => OnOrderChanged?.Invoke(oldIndex, newIndex);
    }
}
