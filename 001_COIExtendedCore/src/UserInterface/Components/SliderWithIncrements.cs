/*
 * A float slider: a filled track with a thumb arrow, an optional row of increment marks above it,
 * and two optional callbacks for value changes. Range and WithIncrements store the bounds and
 * step, rebuild the marks, and re-clamp the value through SetValues, which redraws through
 * UpdateVisuals. The pointer handlers capture the pointer on press and turn each position into a
 * value through UpdateValueFromMousePosition and CalculateValue. They fire the preview callback on
 * the press and on each captured move, then fire the main callback on release.
 */
using System;
using Mafi;
using Mafi.Unity;
using Mafi.Unity.Ui.Library;
using Mafi.Unity.UiToolkit;
using Mafi.Unity.UiToolkit.Library;
using Mafi.Unity.UiToolkit.Component;
using UnityEngine;
using UnityEngine.UIElements;
using Column = Mafi.Unity.UiToolkit.Library.Column;
using Mathf = UnityEngine.Mathf;

namespace COIExtended.Core.UserInterface.Components;

public class SliderWithIncrements : Column, IComponentWithStateColor
{
    private static readonly Px LONG_MARKS_HEIGHT = 8.px();

    public float Min { get; private set; }
    public float Max { get; private set; }
    public float Value => m_value;

    private readonly Row m_marksRow;
    private readonly Row m_input;
    private readonly UiComponent m_fill;
    private readonly UiComponent m_thumb;

    /// <summary>
    /// Main callback. SetValues fires it with notify only when the value changes, and OnPointerUp
    /// fires it on every release.
    /// </summary>
    private Option<Action<float>> m_onChange;
    private Option<Action<float>> m_onChangeForPreview;
    private DisplayState m_state;
    private float m_value;
    /// <summary>
    /// When false, no marks are drawn and dragged values are clamped but not snapped.
    /// </summary>
    private bool m_useIncrements;
    private float m_incrementStep;

    public SliderWithIncrements() : base()
    {
        Min = 0f;
        Max = 1f;
        m_value = Min;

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
            .Height(ProgressBar.SIZE);
        this.Add(m_input);

        m_fill = new UiComponent().Class(Cls.stateBg, Cls.progressBarHorizontal);
        m_input.Add(m_fill);

        m_input.Add(new UiComponent().Class(Cls.displayGlass).IgnoreInputPicking());

        m_thumb = new UiComponent().Class(Cls.slider_thumbArrow).Class(Cls.clickable);
        m_input.Add(m_thumb);

        m_input.RegisterCallback<PointerDownEvent>(OnPointerDown);
        m_input.RegisterCallback<PointerMoveEvent>(OnPointerMove);
        m_input.RegisterCallback<PointerUpEvent>(OnPointerUp);

        UpdateVisuals();
    }

    public void SetState(DisplayState state)
    {
        m_state = state.ApplyOn(this, m_state);
    }

    public SliderWithIncrements Range(float min, float max)
    {
        if (min > max)
        {
            (min, max) = (max, min);
        }

        Min = min;
        Max = max;

        // Marks are rebuilt from scratch, one for each step from min to max inclusive, so 0..1
        // with step 0.25 gives five marks. The space-between layout spaces them evenly rather than
        // by value.
        m_marksRow.Clear();
        if (this.m_useIncrements)
        {
            for (float step = min; step <= max; step += this.m_incrementStep)
            {
                m_marksRow.AddCached(CreateMark);
            }
        }

        // Re-clamps the value into the new bounds and notifies only if clamping moved it, so value
        // 8 with a new range of 0..5 becomes 5 and fires the callback.
        SetValues(value: MafiMath.Clamp(m_value, min, max), notify: true);

        return this;
    }

    public SliderWithIncrements SetValues(float value, bool notify = false)
    {
        float oldValue = this.m_value;
        m_value = MafiMath.Clamp(value, Min, Max);
        UpdateVisuals();
        
        // Approximately keeps float noise from firing the callback when the value is effectively
        // unchanged.
        if (notify && !Mathf.Approximately(oldValue, this.m_value))
        {
            m_onChange.ValueOrNull?.Invoke(m_value);
        }

        return this;
    }

    public SliderWithIncrements OnValueChanged(Action<float> onChange)
    {
        m_onChange = onChange;
        return this;
    }

    public SliderWithIncrements OnValueChangedForPreview(Action<float> callback)
    {
        m_onChangeForPreview = callback;
        return this;
    }
    
    public SliderWithIncrements WithIncrements(bool useIncrements, float step = 1f)
    {
        m_useIncrements = useIncrements;
        m_incrementStep = step;
        Range(Min, Max); 
        return this;
    }
    
    private static UiComponent CreateMark()
    {
        return new UiComponent()
            .Width(2.px())
            .Background(Theme.BorderColorBright)
            .MarginRight(-1.px());
    }
    
    private void UpdateVisuals()
    {
        // Maps the value to a fraction of the track, so 2.5 in 0..10 gives 25%, which sets both
        // the fill width and the thumb's left position.
        Percent percent = Percent.FromFloat((m_value - Min) / (Max - Min));
        m_fill.Width(percent);
        m_fill.AbsolutePosition(left: 0.px());
        m_thumb.AbsolutePosition(xPercent: percent);
    }
    
    private void OnPointerDown(PointerDownEvent evt)
    {
        // Only a left-button press starts a drag, and capturing keeps move and up events coming to
        // the track after the cursor leaves it.
        if (evt.button != (int)MouseButton.LeftMouse) return;
    
        PointerCaptureHelper.CapturePointer(m_input.RootElement, evt.pointerId);
        
        Vector2 localMousePos = m_input.RootElement.WorldToLocal(evt.position);
        UpdateValueFromMousePosition(localMousePos);
        
        m_onChangeForPreview.ValueOrNull?.Invoke(m_value);
    }

    private void OnPointerMove(PointerMoveEvent evt)
    {
        if (!PointerCaptureHelper.HasPointerCapture(m_input.RootElement, evt.pointerId)) return;
    
        Vector2 localMousePos = m_input.RootElement.WorldToLocal(evt.position);
        UpdateValueFromMousePosition(localMousePos);
    
        m_onChangeForPreview.ValueOrNull?.Invoke(m_value);
    }

    private void OnPointerUp(PointerUpEvent evt)
    {
        if (!PointerCaptureHelper.HasPointerCapture(m_input.RootElement, evt.pointerId)) return;
    
        PointerCaptureHelper.ReleasePointer(m_input.RootElement, evt.pointerId);
    
        // Commits through the main callback even when the drag ended where it started.
        m_onChange.ValueOrNull?.Invoke(m_value);
    }

    private void UpdateValueFromMousePosition(Vector2 localPos)
    {
        // Linear mapping: x 50 on a 200 px track with range 0..10 gives 2.5. Positions off the
        // track are clamped in CalculateValue.
        float rawValue = localPos.x / m_input.WorldBound.width * (Max - Min) + Min;

        m_value = CalculateValue(rawValue);
    
        UpdateVisuals();
    }
    
    private float CalculateValue(float rawValue)
    {
        if (this.m_useIncrements)
        {
            // Snaps to the nearest multiple of the step counted from zero, not from Min. For
            // example, 1.3 with step 0.5 gives 2.6, which rounds to 3, so 1.5. Math.Round's
            // default rounds exact halves to the even integer.
            int snappedValue = (int)Math.Round(rawValue / m_incrementStep);
            return MafiMath.Clamp(snappedValue * m_incrementStep, Min, Max);
        }
        
        return MafiMath.Clamp(rawValue, Min, Max);
    }
}
