/*
 * Declares an empty tab type deriving from TweakTab, with only a constructor.
 */
using COIExtended.Tweaks.UI.Components;

public class LogisticsNavigationTweakTab : TweakTab
{
    public LogisticsNavigationTweakTab()
    {
    }
}
