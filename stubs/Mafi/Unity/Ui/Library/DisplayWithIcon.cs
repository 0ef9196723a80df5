// Stand-in for the game's UI (not the game's code): a value shown with an icon.
using System;
using Mafi.Unity.UiToolkit.Library;

namespace Mafi.Unity.Ui.Library
{
    public class DisplayWithIcon : Display
    {
        public readonly string IconPath;

        public DisplayWithIcon(string iconPath)
        {
            IconPath = iconPath;
        }

        /// <summary>Keeps the value equal to the getter, observed on itself.</summary>
        public DisplayWithIcon ObserveValue(Func<int> value)
        {
            Observe(value).Do(v => Value(v));
            return this;
        }
    }
}
