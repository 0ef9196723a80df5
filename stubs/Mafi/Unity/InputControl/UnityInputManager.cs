// Stand-in for the game's input (not the game's code): active controllers, global shortcuts and one
// input update for the keys the host presses.
using System;
using System.Collections.Generic;
using System.Linq;
using Mafi.Unity.Camera;
using UnityEngine;

namespace Mafi.Unity.InputControl
{
    public class UnityInputManager : IUnityInputMgr
    {
        private readonly ShortcutsManager m_shortcutsManager;
        private readonly DependencyResolver m_resolver;
        private readonly List<(Func<ShortcutsManager, KeyBindings> Shortcut, IUnityInputController Controller)> m_globalShortcuts
            = new List<(Func<ShortcutsManager, KeyBindings>, IUnityInputController)>();
        private readonly List<IUnityInputController> m_activeControllers = new List<IUnityInputController>();

        public UnityInputManager(ShortcutsManager shortcutsManager, DependencyResolver resolver)
        {
            m_shortcutsManager = shortcutsManager;
            m_resolver = resolver;
        }

        public IReadOnlyList<IUnityInputController> ActiveControllers => m_activeControllers;

        /// <summary>The terrain tile under the mouse cursor.</summary>
        public Tile2i CursorTile { get; private set; }
        /// <summary>Where the mouse button went down, for a drag; the cursor tile for a click.</summary>
        public Tile2i DragStartTile { get; private set; }

        /// <summary>The host's console is the only input; no text field of the game has focus.</summary>
        public static bool IsInputFieldFocused() => false;

        public void RegisterGlobalShortcut(Func<ShortcutsManager, KeyBindings> shortcut, IUnityInputController controller)
            => m_globalShortcuts.Add((shortcut, controller));

        public void ActivateNewController(IUnityInputController controller)
        {
            if (m_activeControllers.Contains(controller))
                return;
            m_activeControllers.Add(controller);
            controller.Activate();
        }

        public void DeactivateController(IUnityInputController controller)
        {
            if (m_activeControllers.Remove(controller))
                controller.Deactivate();
        }

        public void ToggleController(IUnityInputController controller)
        {
            if (m_activeControllers.Contains(controller))
                DeactivateController(controller);
            else
                ActivateNewController(controller);
        }

        /// <summary>
        /// One input update with these keys held: a global shortcut toggles its controller; else the
        /// active controllers (newest first), then the game-speed and camera controllers get the keys,
        /// until one uses them. Returns the one that used them, or null. A mouse button can be
        /// pressed at one tile and released at another (a drag).
        /// </summary>
        public object PressKeys(IEnumerable<KeyCode> keys, Tile2i cursorTile = default, Tile2i? dragStartTile = null)
        {
            CursorTile = cursorTile;
            DragStartTile = dragStartTile ?? cursorTile;
            m_shortcutsManager.SetHeldKeys(keys);
            try
            {
                foreach (var (shortcut, controller) in m_globalShortcuts.ToList())
                {
                    if (m_shortcutsManager.IsDown(shortcut(m_shortcutsManager)))
                    {
                        ToggleController(controller);
                        return controller;
                    }
                }
                foreach (IUnityInputController controller in Enumerable.Reverse(m_activeControllers).ToList())
                {
                    if (controller.InputUpdate())
                        return controller;
                }
                var gameSpeed = m_resolver.Resolve<GameSpeedController>();
                if (gameSpeed.InputUpdate())
                    return gameSpeed;
                var camera = m_resolver.Resolve<CameraController>();
                return camera.InputUpdate() ? camera : null;
            }
            finally
            {
                m_shortcutsManager.SetHeldKeys(Array.Empty<KeyCode>());
            }
        }
    }
}
