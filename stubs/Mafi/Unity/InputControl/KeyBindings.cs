// Stand-in for the game's input (not the game's code): the keys of one shortcut.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Mafi.Unity.InputControl
{
    public class KeyBindings
    {
        public readonly KbCategory Category;
        public readonly ShortcutMode Mode;
        public readonly KeyCode[] PrimaryKeys;

        private KeyBindings(KbCategory category, ShortcutMode mode, KeyCode[] keys)
        {
            Category = category;
            Mode = mode;
            PrimaryKeys = keys;
        }

        public static KeyBindings FromKey(KbCategory category, ShortcutMode mode, KeyCode key) => new KeyBindings(category, mode, new[] { key });

        public static KeyBindings FromPrimaryKeys(KbCategory category, ShortcutMode mode, params KeyCode[] keys) => new KeyBindings(category, mode, keys);

        /// <summary>True when exactly these keys are held.</summary>
        public bool IsPressed(ICollection<KeyCode> heldKeys) => heldKeys.Count == PrimaryKeys.Length && PrimaryKeys.All(heldKeys.Contains);

        public override string ToString() => string.Join("+", PrimaryKeys.Select(k => k == KeyCode.LeftControl ? "Ctrl" : k == KeyCode.LeftShift ? "Shift" : k == KeyCode.LeftAlt ? "Alt" : k.ToString()));
    }
}
