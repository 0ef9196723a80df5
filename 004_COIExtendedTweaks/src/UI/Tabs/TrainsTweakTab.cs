/*
 * Adds a settings tab for trains that holds only a section headed Static Fields with no content.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using COIExtended.Tweaks.UI.Components;
using Mafi;
using Mafi.Localization;
using Mafi.Unity;
using Mafi.Unity.UiToolkit;
using Mafi.Unity.UiToolkit.Component;
using Mafi.Unity.UiToolkit.Library;

namespace COIExtended.Tweaks.UI.Tabs;

public class TrainsTweakTab : TweakTab
{
    public TrainsTweakTab()
    {
        this.Add(ExtendedUIExtensions.StartNewSection("Static Fields".AsLoc()));
    }
}
