using System;
using Mafi;
using Mafi.Unity.UiToolkit;
using Mafi.Unity.UiToolkit.Component;
using Mafi.Unity.UiToolkit.Library;
using UnityEngine;
using UnityEngine.UIElements;

namespace COIExtended.Core.UserInterface.Components
{
    /// <summary>
    /// A range slider (two-thumb) that can optionally snap to discrete increments.
    /// Similar approach to the vanilla UiSlider but extended to handle two thumbs,
    /// a fill bar between them, and optional increments.
    /// </summary>
    public class RangeSliderWithIncrements : Column, IComponentWithStateColor
    {
        private static readonly Px LONG_MARKS_HEIGHT = 8.px();

        // Row that draws all marks
        private readonly Row m_marksRow;
        // The slider root (track) that captures pointer events
        private readonly Row m_input;
        // The UI element representing the highlighted range
        private readonly UiComponent m_fill;
        // The UI element representing the low thumb
        private readonly UiComponent m_lowThumb;
        // The UI element representing the high thumb
        private readonly UiComponent m_highThumb;

        // Callback to notify when values change
        private Option<Action<int, int>> m_onChange;
        // Callback for preview (when dragging) if desired
        private Option<Action<int, int>> m_onChangeForPreview;

        // Keep track of display state (e.g., hover)
        private DisplayState m_state;

        // Range boundaries
        public int Min { get; private set; }
        public int Max { get; private set; }

        // Current low and high values
        private int m_lowValue;
        private int m_highValue;
        private bool m_isDraggingLow;

        // Whether to snap to increments
        private bool m_useIncrements;
        private int m_incrementStep;

        // Enforce minimum difference between low and high
        private bool m_enforceMinRange;
        private int m_minRange;

        // Public read-only properties for current values
        public int LowValue => m_lowValue;
        public int HighValue => m_highValue;

        public RangeSliderWithIncrements() : base()
        {
            Min = 0;
            Max = 100;
            m_lowValue = Min;
            m_highValue = Max;

            this.AlignSelfStretch().FlexGrow(1).AlignItemsStretch().Gap(2.px());

            // The marks row sits above the track and spreads one mark per step across its width.
            m_marksRow = new Row()
                .AlignSelfCenter()
                .Width(100.Percent())
                .Height(LONG_MARKS_HEIGHT)
                .JustifyItemsSpaceBetween();
            this.Add(m_marksRow);

            m_input = new Row()
                .Class(Cls.displayBgCompact)
                .AlignSelfStretch()
                .Height(Mafi.Unity.Ui.Library.ProgressBar.SIZE);
            this.Add(m_input);

            // The fill spans the selected range between the two thumbs.
            m_fill = new UiComponent().Class(Cls.stateBg, Cls.progressBarHorizontal);
            m_input.Add(m_fill);

            m_input.Add(new UiComponent().Class(Cls.displayGlass).IgnoreInputPicking());

            // Hovering the track highlights both thumbs.
            var track = new Row();
            track.Class(Cls.clickable)
                .Width(100.Percent())
                .AlignSelfStretch()
                .OnMouseEnterLeave(OnEnterState, OnExitState);

            m_lowThumb = new UiComponent().Class(Cls.slider_thumbArrow).Class(Cls.clickable);
            m_highThumb = new UiComponent().Class(Cls.slider_thumbArrow).Class(Cls.clickable);
            track.Add(m_lowThumb);
            track.Add(m_highThumb);

            m_input.Add(track);

            m_input.RegisterCallback<PointerDownEvent>(OnPointerDown);
            m_input.RegisterCallback<PointerMoveEvent>(OnPointerMove);
            m_input.RegisterCallback<PointerUpEvent>(OnPointerUp);

            UpdateVisuals();
        }

        /// <summary>
        /// Force a new display state (e.g., hover, disabled) on the slider track
        /// </summary>
        public void SetState(DisplayState state)
        {
            m_state = state.ApplyOn(this, m_state);
        }

        /// <summary>
        /// Set the min & max range for the slider. Draws the marks if using increments
        /// </summary>
        public RangeSliderWithIncrements Range(int min, int max)
        {
            // Swapped bounds are accepted silently, so Range(10, 0) behaves like Range(0, 10).
            if (min > max) (min, max) = (max, min);

            Min = min;
            Max = max;

            m_marksRow.Clear();
            if (m_useIncrements)
            {
                // Draw a mark for each increment from min to max
                for (int i = min; i <= max; i += m_incrementStep)
                {
                    // One mark is drawn per step including both ends when the span divides evenly,
                    // for example min 0, max 10, step 5 gives three marks. The loop assumes a
                    // positive step.
                    m_marksRow.AddCached(CreateMark);
                }
            }
            // Adjust existing low/high
            SetValues(Math.Max(min, m_lowValue), Math.Min(max, m_highValue), notify: true);

            return this;
        }

        /// <summary>
        /// Sets both low and high values, respecting increments and ensuring
        /// that low <= high and both are within [min, max].
        /// </summary>
        public RangeSliderWithIncrements SetValues(int lowValue, int highValue, bool notify = false)
        {
            // Low is limited by the requested high, and high by the requested low, each first
            // clamped into [Min, Max], so both values stay inside the range.
            int clampedLow = MafiMath.Clamp(lowValue, Min, MafiMath.Clamp(highValue, Min, Max));
            int clampedHigh = MafiMath.Clamp(highValue, MafiMath.Clamp(lowValue, Min, Max), Max);

            // Enforce minRange if enabled
            if (m_enforceMinRange && (clampedHigh - clampedLow) < m_minRange)
            {
                // Push highValue up by minRange
                clampedHigh = clampedLow + m_minRange;
                // When the gap cannot fit above low, it is kept by moving low down from Max. If
                // the whole range is narrower than the gap, low stops at Min and the gap is not
                // met, for example Min 0, Max 4, gap 6 gives 0 and 4.
                if (clampedHigh > Max)
                {
                    // If highValue surpasses max, move lowValue down
                    clampedHigh = Max;
                    clampedLow = clampedHigh - m_minRange;
                    // Clamp lowValue in case we went below min
                    if (clampedLow < Min) 
                        clampedLow = Min;
                }
            }

            int oldLow = m_lowValue;
            int oldHigh = m_highValue;

            m_lowValue = clampedLow;
            m_highValue = clampedHigh;

            UpdateVisuals();

            // Callbacks fire only when notify is set and something changed, so setting up values
            // in code stays quiet by default.
            if (notify && (oldLow != m_lowValue || oldHigh != m_highValue))
            {
                m_onChange.ValueOrNull?.Invoke(m_lowValue, m_highValue);
            }

            return this;
        }

        /// <summary>
        /// Callback when the user changes the range via UI
        /// </summary>
        public RangeSliderWithIncrements OnValueChanged(Action<int, int> onChange)
        {
            m_onChange = onChange;
            return this;
        }

        /// <summary>
        /// Optionally a callback triggered as soon as we start dragging and set values, e.g. for preview
        /// </summary>
        public RangeSliderWithIncrements OnValueChangedForPreview(Action<int, int> callback)
        {
            m_onChangeForPreview = callback;
            return this;
        }

        /// <summary>
        /// Enable or disable increments. (If disabled, values snap to whole numbers.)
        /// </summary>
        public RangeSliderWithIncrements WithIncrements(bool useIncrements, int step = 1)
        {
            m_useIncrements = useIncrements;
            m_incrementStep = step;

            // Re-draw marks
            Range(Min, Max);
            return this;
        }
        
        public RangeSliderWithIncrements WithMinRange(int minRange)
        {
            m_enforceMinRange = true;
            m_minRange = minRange;
        
            // If needed, adjust the current values to respect min range
            // by calling SetValues again, ensuring we pass the same
            // lowValue & highValue but with the new enforcement:
            SetValues(m_lowValue, m_highValue, notify: false);

            return this;
        }

        // --------------------------------------------------------
        // Private Helpers
        // --------------------------------------------------------

        private static UiComponent CreateMark()
        {
            return new UiComponent()
                .Width(2.px())
                .Background(Theme.BorderColorBright)
                .MarginRight(-1.px());
        }

        private void UpdateVisuals()
        {
            // Convert low/high values to percent
            Percent lowPct = Percent.FromFloat((m_lowValue - Min) / (float)(Max - Min));
            Percent highPct = Percent.FromFloat((m_highValue - Min) / (float)(Max - Min));

            // Position the fill between the two
            m_fill.Width(highPct - lowPct);
            m_fill.AbsolutePosition(left: lowPct);

            // Position the thumbs
            m_lowThumb.AbsolutePosition(left: lowPct);
            m_highThumb.AbsolutePosition(left: highPct);
        }

        private void OnPointerDown(PointerDownEvent evt)
        {
            // Only left-click
            if (evt.button != 0) return;

            // Determine click position in local coords
            Vector2 localPos = m_input.RootElement.WorldToLocal(evt.position);
            float clickX = localPos.x;

            // Decide which thumb is closer
            float lowPos = (m_lowValue  - Min) / (float)(Max - Min) * m_input.WorldBound.width;
            float highPos = (m_highValue - Min) / (float)(Max - Min) * m_input.WorldBound.width;
            // Ties go to the low thumb, so when both thumbs sit at the same point only the low one
            // is picked, and a drag moves it downward.
            m_isDraggingLow = Math.Abs(clickX - lowPos) <= Math.Abs(clickX - highPos);

            // Capture pointer so we can receive move/up events
            PointerCaptureHelper.CapturePointer(m_input.RootElement, evt.pointerId);

            // A click jumps the chosen thumb straight to the click point before any drag begins.
            UpdateValueFromMousePosition(localPos);
            // Fire preview callback if desired
            m_onChangeForPreview.ValueOrNull?.Invoke(m_lowValue, m_highValue);
        }

        private void OnPointerMove(PointerMoveEvent evt)
        {
            // Only if pointer captured
            if (!PointerCaptureHelper.HasPointerCapture(m_input.RootElement, evt.pointerId))
                return;

            Vector2 localPos = m_input.RootElement.WorldToLocal(evt.position);
            UpdateValueFromMousePosition(localPos);

            // Fire preview callback if desired
            m_onChangeForPreview.ValueOrNull?.Invoke(m_lowValue, m_highValue);
        }

        private void OnPointerUp(PointerUpEvent evt)
        {
            if (!PointerCaptureHelper.HasPointerCapture(m_input.RootElement, evt.pointerId))
                return;

            // Release capture
            PointerCaptureHelper.ReleasePointer(m_input.RootElement, evt.pointerId);

            // Final notification
            m_onChange.ValueOrNull?.Invoke(m_lowValue, m_highValue);
        }

        /// <summary>
        /// Given a local X position, set low or high based on which thumb is being dragged.
        /// </summary>
        private void UpdateValueFromMousePosition(Vector2 localPos)
        {
            // Convert px -> value in [Min..Max]
            float rawValue = (localPos.x / m_input.WorldBound.width) * (Max - Min) + Min;
            int newValue = CalculateValue(rawValue);

            if (m_isDraggingLow)
            {
                int newLow = MafiMath.Clamp(newValue, Min, m_highValue);

                // If min range is enabled, maintain the difference
                if (m_enforceMinRange && (m_highValue - newLow) < m_minRange)
                {
                    // The gap is kept by pushing low away from high. The clamp that follows can
                    // undo this near Min, leaving a smaller gap.
                    newLow = m_highValue - m_minRange;
                }

                m_lowValue = MafiMath.Clamp(newLow, Min, m_highValue);
            }
            else
            {
                int newHigh = MafiMath.Clamp(newValue, m_lowValue, Max);

                // If min range is enabled, maintain the difference
                if (m_enforceMinRange && (newHigh - m_lowValue) < m_minRange)
                {
                    newHigh = m_lowValue + m_minRange;
                }

                m_highValue = MafiMath.Clamp(newHigh, m_lowValue, Max);
            }

            UpdateVisuals();
        }

        /// <summary>
        /// Snap value if using increments, clamp to [Min..Max], etc.
        /// </summary>
        private int CalculateValue(float rawValue)
        {
            if (m_useIncrements)
            {
                // Round to nearest step
                int snapped = (int)Math.Round(rawValue / m_incrementStep);
                // The clamp can return Min or Max even when they are not multiples of the step.
                return MafiMath.Clamp(snapped * m_incrementStep, Min, Max);
            }
            else
            {
                // Round to nearest int in [Min..Max]
                return MafiMath.Clamp(MafiMath.RoundToInt(rawValue), Min, Max);
            }
        }

        /// <summary>
        /// Force "hover" style for the low/high thumbs (optional logic)
        /// </summary>
        private void OnEnterState()
        {
            // Both thumbs take the forced hover class together, so the state applies to both
            // thumbs as one.
            m_lowThumb.Class(Cls.forceHover);
            m_highThumb.Class(Cls.forceHover);
        }

        private void OnExitState()
        {
            m_lowThumb.ClassRemove(Cls.forceHover);
            m_highThumb.ClassRemove(Cls.forceHover);
        }
    }
}
