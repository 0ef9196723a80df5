using Mafi;
using Mafi.Localization;
using Mafi.Unity.UiToolkit.Component;
using Mafi.Unity.UiToolkit.Library;

namespace COIExtended.Tweaks.UI;

public partial class HudManager
{
    /// <summary>
    /// Builds the mod's HUD strip (a button that opens the Tweaks window, a pause button and the
    /// current speed) and attaches it to the game's HUD.
    /// </summary>
    private void ApplyHudAdjustments()
    {
        m_speedDisplay = new Display();
        Add(new ButtonText("Tweaks".AsLoc(), ToggleTweaksMenu)
                .Tooltip("Open the Tweaks Extended window".AsLoc()),
            new ButtonText("Pause".AsLoc(), handleTogglePause)
                .Tooltip("Pause or resume the game".AsLoc()),
            m_speedDisplay);
        // The speed is observed live, since m_currentSpeedIndex is only read once.
        this.Observe(() => m_simLoopEvents.IsSimPaused)
            .Observe(GetSimSpeedMult)
            .Do((paused, speedMult) => m_speedDisplay.Value((paused ? "Paused" : $"Speed {speedMult}x").AsLoc()));
        m_hudControls.Add(this);
    }
}
