/*
 * Builds a movable window where red, green and blue values are typed into three text fields, with
 * a preview label and a Paint Mode toggle below them. Each field hands its text changes to
 * UpdatePreview. UpdatePreview re-reads all three fields rather than just the edited one, so the
 * preview always reflects the full current triple. The toggle sends its state changes to
 * OnPaintModeChanged.
 */
using System;
using UnityEngine;    
using Mafi;
using Mafi.Unity.UiToolkit.Core;
using Mafi.Unity.UiToolkit.Component;
using Mafi.Unity.UiToolkit.Library;
using Mafi.Localization;
using Mafi.Unity.Ui;
using COIExtended.Tweaks.UI;

namespace COIExtended.Tweaks.UI
{
    /// <summary>Window with RGB input fields, a color preview and a paint mode toggle.</summary>
    public class ColorPickerWindow : Window
    {
        // UI elements
        private readonly TextField m_redField;
        private readonly TextField m_greenField;
        private readonly TextField m_blueField;
        private readonly Label m_preview;
        /// <summary>
        /// Public, unlike the other fields, so code outside this window can reach the toggle.
        /// </summary>
        public readonly Toggle m_paintbrushToggle;

        public ColorPickerWindow(UiContext context) : base("Color Picker".AsLoc(), false)
        {
            this.WindowSize(300.px(), 200.px());
            this.MakeMovable();

            var column = new Column(10.px());
            Body.Add(column);

            // R Row
            var redRow = new Row(5.px());
            redRow.Add(new Label("R:".AsLoc()));
            m_redField = new TextField();
            m_redField.Width(50.px());
            m_redField.OnValueChanged(UpdatePreview, false);
            m_redField.Value("255".AsLoc());
            redRow.Add(m_redField);
            column.Add(redRow);

            // G Row
            var greenRow = new Row(5.px());
            greenRow.Add(new Label("G:".AsLoc()));
            m_greenField = new TextField();
            m_greenField.Width(50.px());
            m_greenField.OnValueChanged(UpdatePreview, false);
            m_greenField.Value("255".AsLoc());
            greenRow.Add(m_greenField);
            column.Add(greenRow);

            // B Row
            var blueRow = new Row(5.px());
            blueRow.Add(new Label("B:".AsLoc()));
            m_blueField = new TextField();
            m_blueField.Width(50.px());
            m_blueField.OnValueChanged(UpdatePreview, false);
            m_blueField.Value("255".AsLoc());
            blueRow.Add(m_blueField);
            column.Add(blueRow);

            m_preview = new Label();
            m_preview.Height(50.px());
            // White matches the 255 defaults written into all three fields above.
            m_preview.Background(ColorRgba.White);
            column.Add(m_preview);

            m_paintbrushToggle = new Toggle().Label("Paint Mode".AsLoc()).OnValueChanged(OnPaintModeChanged);
            column.Add(m_paintbrushToggle);
        }

        /// Updates the visual preview based on current RGB values
        private void UpdatePreview(string _)
        {
            // All three fields must parse as integers; if any is empty or non-numeric, the method
            // returns early and the preview keeps its previous color.
            if (!int.TryParse(m_redField.GetText(), out var r) ||
                !int.TryParse(m_greenField.GetText(), out var g) ||
                !int.TryParse(m_blueField.GetText(), out var b))
                return;

            // Out-of-range numbers are clamped rather than rejected, e.g. "300" becomes 255 and
            // "-5" becomes 0.
            r = Mathf.Clamp(r, 0, 255);
            g = Mathf.Clamp(g, 0, 255);
            b = Mathf.Clamp(b, 0, 255);

            // Divides by 255f to map each 0–255 channel into the 0–1 range, e.g. 128 gives about
            // 0.502; alpha is fixed at 1 so the preview is opaque.
            var color = new ColorRgba(r / 255f, g / 255f, b / 255f, 1f);
            m_preview.Background(color);
        }

        private void OnPaintModeChanged(bool isOn)
        {

        }
    }
}
