/*
 * An integer slider: a value label, a track with fill and thumb, and a ruler of labelled ticks
 * below it. Range stores the bounds, rebuilds the ruler and re-clamps the value through SetValues.
 * WithIncrements changes only the tick spacing, so dragged values still move in steps of one. The
 * pointer handlers capture the pointer on press and map positions to whole values through
 * UpdateValueFromMousePosition. Each update goes through UpdateVisuals, which moves the fill and
 * thumb and rewrites the label; the preview callback fires on press and move, and the main
 * callback on release.
 */
using System;
using System.Collections.Generic;
using Mafi;
using Mafi.Localization;
using Mafi.Unity;
using Mafi.Unity.Ui.Library;
using Mafi.Unity.UiToolkit;
using Mafi.Unity.UiToolkit.Library;
using Mafi.Unity.UiToolkit.Component;
using UnityEngine;
using UnityEngine.UIElements;
using Column = Mafi.Unity.UiToolkit.Library.Column;
using Label = Mafi.Unity.UiToolkit.Library.Label;
using ProgressBar = Mafi.Unity.Ui.Library.ProgressBar;
using Mathf = UnityEngine.Mathf;

namespace COIExtended.Core.UserInterface.Components;

public class
    SliderWithRulerDisplay : Column, IComponentWithStateColor
{
    private static readonly Px TICK_HEIGHT = 8.px();
    private static readonly Px LABEL_HEIGHT = 20.px(); // Height for the value labels below the ruler
    private static readonly Px RULER_OFFSET = 1.px(); // Offset to align ruler with slider

    public int Min { get; private set; }
    public int Max { get; private set; }
    public int Value => m_value;

    /// <summary>
    /// Spacing between ruler ticks. It never goes below 1, because WithIncrements clamps it, and it
    /// does not constrain the value itself.
    /// </summary>
    private int m_incrementStep = 1;

    private readonly Row m_rulerContainer;
    private readonly Row m_input;
    private readonly UiComponent m_fill;
    private readonly UiComponent m_thumb;
    private readonly Label m_valueLabel;

    /// <summary>
    /// Main callback. SetValues fires it with notify only when the value changes, and OnPointerUp
    /// fires it on every release.
    /// </summary>
    private Option<Action<int>> m_onChange;
    private Option<Action<int>> m_onChangeForPreview;
    private DisplayState m_state;

    private int m_value;

    public SliderWithRulerDisplay() : base()
    {
        Min = 0;
        Max = 10;
        m_value = Min;

        this.AlignSelfStretch().FlexGrow(1).AlignItemsStretch().Padding(6.px()).Gap(4.px()); // Set overall layout for the slider + ruler

        m_valueLabel = new Label(default(LocStrFormatted))
            .TextCenterMiddle()
            .FontSize(12)
            .Height(LABEL_HEIGHT)
            .AlignSelfCenter();

        this.Add(m_valueLabel);

        m_input = new Row()
            .Class(Cls.displayBgCompact)
            .AlignSelfCenter()
            .FlexShrink()
            .Width(90.Percent())
            .Height(ProgressBar.SIZE);

        this.Add(m_input);

        m_fill = new UiComponent().Class(Cls.stateBg, Cls.progressBarHorizontal);
        m_input.Add(m_fill);

        m_input.Add(new UiComponent().Class(Cls.displayGlass).IgnoreInputPicking());

        var track = new Row();
        // The lambdas read m_thumb only when the mouse enters or leaves, after the next line has
        // assigned it. Hovering anywhere on the track highlights the thumb.
        track.Class(Cls.clickable)
            .Width(100.Percent())
            .AlignSelfStretch()
            .OnMouseEnterLeave(() => { m_thumb.Class(Cls.forceHover); }, () => { m_thumb.ClassRemove(Cls.forceHover); });

        m_thumb = new UiComponent().Class(Cls.slider_thumbArrow).Class(Cls.clickable);
        track.Add(m_thumb);

        m_input.Add(track);

        m_rulerContainer = new Row()
            .AlignSelfCenter()
            .RelativePosition() // Needed for absolute positioning of marks
            .Width(90.Percent()) // Match the input width
            .Height(30.px()) // Height to accommodate marks and labels
            .MarginTop(RULER_OFFSET)
            .FlexShrink();
        this.Add(m_rulerContainer);

        m_input.RegisterCallback<PointerDownEvent>(OnPointerDown);
        m_input.RegisterCallback<PointerMoveEvent>(OnPointerMove);
        m_input.RegisterCallback<PointerUpEvent>(OnPointerUp);

        BuildRuler();
        UpdateVisuals();
    }

    public void SetState(DisplayState state)
    {
        m_state = state.ApplyOn(this, m_state);
    }

    public SliderWithRulerDisplay Range(int min, int max)
    {
        if (min > max)
        {
            (min, max) = (max, min);
        }

        this.Min = min;
        this.Max = max;

        BuildRuler();
        // Rebuilds the ruler before clamping, so ticks match the new bounds. Notifies only if
        // clamping moved the value, so value 12 with a new range of 0..10 becomes 10 and fires the
        // callback.
        SetValues(MafiMath.Clamp(this.m_value, min, max), true);

        return this;
    }

    public SliderWithRulerDisplay SetValues(int value, bool notify = false)
    {
        int oldValue = this.m_value;
        this.m_value = MafiMath.Clamp(value, Min, Max);
        UpdateVisuals();
        if (notify && oldValue != this.m_value)
        {
            m_onChange.ValueOrNull?.Invoke(this.m_value);
        }

        return this;
    }

    public SliderWithRulerDisplay OnValueChanged(Action<int> onChange)
    {
        m_onChange = onChange;
        return this;
    }

    public SliderWithRulerDisplay OnValueChangedForPreview(Action<int> callback)
    {
        m_onChangeForPreview = callback;
        return this;
    }

    public SliderWithRulerDisplay WithIncrements(int step = 1)
    {
        m_incrementStep = MafiMath.Max(step, 1);
        BuildRuler();
        return this;
    }

    private void BuildRuler()
    {
        m_rulerContainer.Clear();

        // With Min equal to Max the ruler is left empty, since tick positions would divide by
        // zero. Given WithIncrements' clamp, the step test never triggers on its own.
        if (Max <= Min || m_incrementStep <= 0)
        {
            Log.Warning("SliderWithRulerDisplay: Invalid range or increment step, skipping ruler build.");
            return;
        }

        var tickValues = CalculateTickValues();

        foreach (int tickValue in tickValues)
        {
            m_rulerContainer.Add(CreateRulerMark(tickValue));
        }
    }

    private List<int> CalculateTickValues()
    {
        // The set removes duplicates where Min or Max falls on a multiple of the step.
        var ticks = new HashSet<int>();

        // Add Min and Max as ticks
        ticks.Add(Min);
        ticks.Add(Max);
        // For non-negative Min this is the first multiple of the step at or above Min. With Min 3,
        // Max 20 and step 5: 3/5 is 0 and the remainder 3 adds 1, giving 5. The loop then adds 5,
        // 10 and 15, and the sorted result is 3, 5, 10, 15, 20.
        int firstIncrement = (Min / m_incrementStep + (Min % m_incrementStep == 0 ? 0 : 1)) * m_incrementStep;

        // Add increment ticks within range
        for (int i = firstIncrement; i < Max; i += m_incrementStep)
        {
            if (i > Min && i < Max)
            {
                ticks.Add(i);
            }
        }

        var sortedTicks = new List<int>(ticks);
        sortedTicks.Sort();
        return sortedTicks;
    }

    private UiComponent CreateRulerMark(int value)
    {
        // Places the tick by its share of the range, so 10 in 3..20 sits at 7/17, about 41%
        // across. The -50% shift centres the tick and label on that point.
        float percent = (float)(value - Min) / (Max - Min);
        var position = Percent.FromFloat(percent);
        var container = new Column()
            .AbsolutePosition(xPercent: position)
            .WidthAuto()
            .HeightAuto()
            .TranslateX(-50.Percent())
            .AlignItemsCenter();

        var tickMark = new UiComponent()
            .FlexShrink()
            .Width(2.px())
            .Height(TICK_HEIGHT)
            .Background(Theme.DefaultColor);


        var label = new Label(value.ToString().ToDoLoc())
            .FlexShrink()
            .Height(LABEL_HEIGHT)
            .FontSize(10)
            .Class(Cls.bold)
            .NoTextWrap()
            .TextCenterMiddle();
        container.Add(tickMark);
        container.Add(label);

        return container;
    }

    private void UpdateVisuals()
    {
        // With an empty range, the fill, thumb and label keep their last drawn state instead of
        // dividing by zero.
        if (Max <= Min)
        {
            return;
        }

        var percent = Percent.FromFloat((float)(m_value - Min) / (Max - Min));

        m_fill.Width(percent);
        m_fill.AbsolutePosition(left: 0.px());
        m_thumb.AbsolutePosition(xPercent: percent).TranslateX(-50.Percent());

        // The label above the track always shows the current value as text.
        m_valueLabel.Value(m_value.ToLocCached());
    }

    private void OnPointerDown(PointerDownEvent evt)
    {
        if (evt.button != (int)MouseButton.LeftMouse) return;

        // Only a left-button press starts a drag, and capturing keeps move and up events coming to
        // the track after the cursor leaves it.
        PointerCaptureHelper.CapturePointer(m_input.RootElement, evt.pointerId);

        Vector2 localMousePos = m_input.RootElement.WorldToLocal(evt.position);
        UpdateValueFromMousePosition(localMousePos);

        m_onChangeForPreview.ValueOrNull?.Invoke(m_value);
    }

    private void OnPointerMove(PointerMoveEvent evt)
    {
        // Moves are ignored unless a press captured this pointer, so hovering without dragging
        // changes nothing.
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
        // Before layout the width can be zero, and the division below would then be meaningless,
        // so the press or move leaves the value as it is.
        if (m_input.WorldBound.width <= 0f) return;

        float rawValue = localPos.x / m_input.WorldBound.width * (Max - Min) + Min;

        // Rounds to the nearest whole value, not to the step, then clamps. x 140 on a 300 px track
        // with range 0..10 gives about 4.67, which becomes 5. Points left of the track clamp to
        // Min.
        m_value = MafiMath.Clamp(Mafi.MafiMath.RoundToInt(rawValue), Min, Max);

        UpdateVisuals();
    }
}
