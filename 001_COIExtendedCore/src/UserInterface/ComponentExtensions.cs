/*
 * Static helpers build preconfigured Mafi UI Toolkit components for a settings screen: titled
 * sections, rows, a header panel, bold labels, text fields, buttons, toggles and sliders. Each
 * helper returns a new component with its styling already applied, mostly fixed widths given as
 * percentages of the parent. Callers nest the results, for example passing labels and sliders into
 * StartNewRow and then into StartNewSection.
 */
using System;
using Mafi;
using Mafi.Core.Input.Toasts;
using Mafi.Core.Ui.Animations;
using Mafi.Core.Ui.Input;
using Mafi.Localization;
using Mafi.Unity;
using Mafi.Unity.Ui.Library;
using Mafi.Unity.UiToolkit.Component;
using Mafi.Unity.UiToolkit.Library;
using UnityEngine;

namespace COIExtended.Core.UserInterface
{
    public static class ComponentExtensions
    {
        /// <summary>
        /// Groups children components with a column and a title
        /// </summary>
        public static UiComponent StartNewSection(LocStrFormatted title, UiComponent[] children)
        {
            Column column = new Column().Add(delegate(Column c)
            {
                // The 4 pt left padding is cancelled for the title by its -4 pt left margin, so
                // the title sits at the column edge while the children stay indented by 4 pt.
                c.PaddingLeft(4.pt()).AlignItemsStretch().PaddingBottom(4.pt());
            });
            column.Add(new Title(title).MarginLeft(-4.pt()));
            column.Add(children);
            return column;
        }

        /// <summary>
        /// Displays its children in a row them must not overflow their container vertically, or nothing will be shown
        /// </summary>
        public static UiComponent StartNewRow(this UiComponent[] children)
        {
            // The empty style delegate leaves the row with its default styling; the children are
            // appended afterwards.
            Row row = new Row().Add(delegate(Row _)
            {
            });
            row.Add(children);
            return row;
        }

        /// <summary>
        /// The header text is fixed and not taken from a parameter; applyStyles and the children
        /// both go to BodyAdd, which fills the panel body.
        /// </summary>
        public static UiComponent StartNewHeaderPanel(Action<Column> applyStyles, params UiComponent[] children)
        {
            PanelWithHeader panelWithHeader = new PanelWithHeader(
                "Game Modes".AsLoc()
            ).BodyAdd(applyStyles, children);

            // Adjust padding top and bottom of the body
            panelWithHeader.Body.PaddingTopBottom(2.pt());

            return panelWithHeader;
        }

        public static Label SettingNameDisplay(string name, string tooltip)
        {
            return new Label(name.AsLoc())
                .FontBold()
                .Tooltip(tooltip.AsLoc());
        }

        public static IComponentWithText SettingValueDisplay(string value)
        {
            // Equal min and max widths hold the value label at exactly 20% of its container.
            return new Label(value.AsLoc())
                .FontBold().MinWidth(20.Percent())
                .MaxWidth(20.Percent());
        }


        public static TextField NewWorldTextField()
        {
            // Equal min and max widths hold the field at 45% of its container, with an extra 150
            // px limit set through ForFieldSetMaxWidth.
            return new TextField()
                .SelectAllOnFocus()
                .MaxWidth(45.Percent())
                .MinWidth(45.Percent())
                .ForFieldSetMaxWidth(150.px());
        }

        public static ButtonText NewWorldButtonText(string text)
        {
            return new ButtonText(text.AsLoc())
                .MinWidth(45.Percent())
                .MaxWidth(45.Percent());
        }

        public static Toggle NewWorldToggle(string name, string tooltip)
        {
            // The toggle is always created off, and its label and tooltip are both built from
            // plain strings through AsLoc.
            return new Toggle(isOn: false)
                .Label(name.AsLoc())
                .Tooltip(tooltip.AsLoc())
                .MinWidth(45.Percent())
                .MaxWidth(45.Percent());
        }

        public static Slider NewWorldSlider()
        {
            return new Slider();
        }

        public static SliderWithIncrements SettingSlider(int minRange, int maxRange)
        {
            // The width is held at 40%, narrower than the 45% used by the text field, button and
            // toggle helpers.
            return new SliderWithIncrements()
                .Range(minRange, maxRange)
                .MinWidth(40.Percent())
                .MaxWidth(40.Percent());
        }
    }
}
