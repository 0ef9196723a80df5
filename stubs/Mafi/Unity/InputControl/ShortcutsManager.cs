// Stand-in for the game's input (not the game's code): the game's shortcuts and the keys held now.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Mafi.Unity.InputControl
{
    public class ShortcutsManager
    {
        private readonly HashSet<KeyCode> m_heldKeys = new HashSet<KeyCode>();

        public KeyBindings PauseGame { get; } = KeyBindings.FromKey(KbCategory.General, ShortcutMode.JustPressed, KeyCode.Space);
        public KeyBindings SetGameSpeedTo0 { get; } = KeyBindings.FromKey(KbCategory.General, ShortcutMode.JustPressed, KeyCode.Alpha0);
        public KeyBindings SetGameSpeedTo1 { get; } = KeyBindings.FromKey(KbCategory.General, ShortcutMode.JustPressed, KeyCode.Alpha1);
        public KeyBindings SetGameSpeedTo2 { get; } = KeyBindings.FromKey(KbCategory.General, ShortcutMode.JustPressed, KeyCode.Alpha2);
        public KeyBindings SetGameSpeedTo3 { get; } = KeyBindings.FromKey(KbCategory.General, ShortcutMode.JustPressed, KeyCode.Alpha3);
        public KeyBindings IncreaseGameSpeed { get; } = KeyBindings.FromKey(KbCategory.General, ShortcutMode.JustPressed, KeyCode.KeypadPlus);
        public KeyBindings DecreaseGameSpeed { get; } = KeyBindings.FromKey(KbCategory.General, ShortcutMode.JustPressed, KeyCode.KeypadMinus);
        public KeyBindings ZoomIn { get; } = KeyBindings.FromKey(KbCategory.Camera, ShortcutMode.Default, KeyCode.PageUp);
        public KeyBindings ZoomOut { get; } = KeyBindings.FromKey(KbCategory.Camera, ShortcutMode.Default, KeyCode.PageDown);
        public KeyBindings ToggleRecipesPicker { get; } = KeyBindings.FromKey(KbCategory.General, ShortcutMode.JustPressed, KeyCode.R);
        public KeyBindings Search { get; } = KeyBindings.FromPrimaryKeys(KbCategory.General, ShortcutMode.JustPressed, KeyCode.LeftControl, KeyCode.F);

        /// <summary>The left mouse button, released at the end of a click or drag.</summary>
        public bool IsPrimaryActionUp => m_heldKeys.Contains(KeyCode.Mouse0);
        /// <summary>The right mouse button, released.</summary>
        public bool IsSecondaryActionUp => m_heldKeys.Contains(KeyCode.Mouse1);

        public bool IsDown(KeyBindings bindings) => bindings.IsPressed(m_heldKeys);

        /// <summary>The shortcut's keys as shown in a hint; a player's own binding is not kept, so the default one.</summary>
        public string ResolveShortcutToString(string name, Func<ShortcutsManager, KeyBindings> defaultBindings) => defaultBindings(this).ToString();

        /// <summary>The keys held during one input update (the host's key command).</summary>
        public void SetHeldKeys(IEnumerable<KeyCode> keys)
        {
            m_heldKeys.Clear();
            m_heldKeys.UnionWith(keys);
            Input.HeldKeys.Clear();
            Input.HeldKeys.UnionWith(m_heldKeys);
        }
    }
}
