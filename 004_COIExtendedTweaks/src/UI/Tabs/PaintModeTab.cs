/*
 * Builds a color picker tab with red, green and blue text fields, a square preview and a Paint
 * Mode toggle. Editing any field rereads all three fields and repaints the preview. The preview
 * starts white, which matches the fields' default of 255.
 */
using System;
using System.Runtime.CompilerServices;
using COIExtended.Tweaks.UI.Components;
using Mafi;
using Mafi.Core.Entities;
using Mafi.Localization;
using Mafi.Unity.UiToolkit;
using Mafi.Unity.UiToolkit.Component;
using Mafi.Unity.UiToolkit.Library;
using UnityEngine;

namespace COIExtended.Tweaks.UI.Tabs;

public class PaintModeTab : TweakTab
{
    public readonly TextField m_redField;
    public readonly TextField m_greenField;
    public readonly TextField m_blueField;
    public readonly Label m_preview;
    public readonly Toggle m_paintbrushToggle;

    private readonly EntitiesManager m_entitiesManager;

    public PaintModeTab(EntitiesManager entitiesManager)
    {
        this.m_entitiesManager = entitiesManager;
        Row row1 = new Row(5.px());
        row1.Add(new Label("R:".AsLoc()));
        m_redField =
           new TextField().Width(50.px()).OnValueChanged(this.UpdatePreview, false);
        m_redField.Value("255".AsLoc());
        row1.Add(m_redField);
        Row row2 = new Row(5.px());
        row2.Add(new Label("G:".AsLoc()));
        m_greenField =
                        new TextField().Width(50.px()).OnValueChanged(this.UpdatePreview, false);
        m_greenField.Value("255".AsLoc());
        row2.Add(m_greenField);
        Row row3 = new Row(5.px());
        row3.Add(new Label("B:".AsLoc()));
        m_blueField =
                        new TextField().Width(50.px()).OnValueChanged(this.UpdatePreview, false);
        m_blueField.Value("255".AsLoc());
        row3.Add(m_blueField);
        this.Add(ExtendedUIExtensions.StartNewSection("Color Picker".AsLoc(), row1, row2, row3, (m_preview =
                        new Label(default(LocStrFormatted)).Height(50.px()).Width(50.px()).Background(ColorRgba.White)),
                        (m_paintbrushToggle = new Toggle(false).Label("Paint Mode".AsLoc()).OnValueChanged(this.OnPaintModeChanged))));
    }

    /// <summary>
    /// The passed text is ignored because all three fields are read each time. If any field is not
    /// a whole number, the preview keeps its last color.
    /// </summary>
    private void UpdatePreview(string _)
    {
        if (!(int.TryParse(m_redField.GetText(), out int r) && int.TryParse(m_greenField.GetText(), out int g) &&
              int.TryParse(m_blueField.GetText(), out int b)))
            return;
        // Values are clamped to 0 to 255 and then divided by 255. Example: 300, 128 and -5 become
        // 255, 128 and 0, giving channel values of 1, about 0.502 and 0.
        r = Mathf.Clamp(r, 0, 255);
        g = Mathf.Clamp(g, 0, 255);
        b = Mathf.Clamp(b, 0, 255);
        ColorRgba color = new ColorRgba(r / 255f, g / 255f, b / 255f, 1f);
        this.m_preview.Background(color);
    }

    private void OnPaintModeChanged(bool isOn)
    {
    }
}
