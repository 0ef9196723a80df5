/*
 * Base for tweak tabs: a column filling its parent at full width, stretching its children.
 */
using Mafi;
using Mafi.Unity.UiToolkit.Component;
using Mafi.Unity.UiToolkit.Library;

namespace COIExtended.Tweaks.UI.Components {
  public abstract class TweakTab : Column {
    protected TweakTab() {
      this.Fill().AlignItemsStretch().Width(100.Percent());
    }
  }
}
