// The host's UI commands: open an entity's inspector, show what is open as a tree, press and set its controls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Mafi.Core.Entities;
using Mafi.Unity.Ui;
using Mafi.Unity.UiToolkit.Component;
using Mafi.Unity.UiToolkit.Component.Manipulators;
using UnityEngine;
using UnityEngine.UIElements;

namespace GameHost
{
    public sealed partial class Game
    {
        /// <summary>The window or inspector that is open (one at a time, as the player sees it); null when none is.</summary>
        public UiComponent OpenUi { get; set; }

        [HostCommand("inspect", "inspect <entityId>", "the inspector that InspectorsManager holds for the entity's type")]
        private void inspect(string[] args, string rest)
        {
            // The entity's id is compared as text with any leading '#' removed, so "#12" and "12"
            // both find entity 12, while "012" finds none.
            IEntity entity = EntitiesManager.Entities.FirstOrDefault(e => e.Id.Value.ToString() == rest.TrimStart('#'));
            if (entity == null)
            {
                Console.WriteLine($"No entity #{rest}.");
                return;
            }
            // A null result means InspectorsManager has no inspector for this entity's type.
            UiComponent inspector = Resolver.Resolve<InspectorsManager>().OpenInspectorFor(entity);
            if (inspector == null)
            {
                Console.WriteLine($"No inspector for {entity.GetType().Name}.");
                return;
            }
            // The inspector is set as open here, replacing any window, because the ui, click and
            // set commands all work on OpenUi.
            OpenUi = inspector;
            Console.WriteLine($"Opened {inspector.GetType().Name} on {entity}.");
        }

        [HostCommand("ui", "ui", "the open window or inspector as an indented tree: type, text, value")]
        private void printUi(string[] args, string rest)
        {
            if (OpenUi == null)
            {
                Console.WriteLine("Nothing is open.");
                return;
            }
            // Syncing first makes the printed text and values current rather than those from the
            // last sync.
            OpenUi.SyncAll();
            printTree(OpenUi, 0);
        }

        [HostCommand("click", "click [label] <text>", "press the button or toggle with that text or tooltip (the first one after that label)")]
        private void click(string[] args, string text)
        {
            // The whole text is tried first as a button's own text, label or tooltip.
            UiComponent found = shown().FirstOrDefault(c => c.IsClickable && matches(c, text));
            // "<label> <text>": the first one with that text at or after the component with that label.
            for (int words = 1; found == null && words < args.Length; words++)
            {
                List<UiComponent> components = shown().ToList();
                // Otherwise the words are split into a label prefix and a text suffix, shortest
                // label first. For "click Storage Remove", the label "Storage" is tried with the
                // text "Remove".
                int at = components.FindIndex(c => matches(c, string.Join(" ", args.Take(words))));
                // Skip(at) keeps the labelled component itself, so a clickable that both has the
                // label and shows the text is found too.
                found = at < 0 ? null : components.Skip(at).FirstOrDefault(c => c.IsClickable && matches(c, string.Join(" ", args.Skip(words))));
            }
            if (found == null)
            {
                Console.WriteLine($"No button or toggle '{text}' is shown.");
                return;
            }
            if (!found.IsEnabled)
            {
                Console.WriteLine($"{describe(found)} is disabled.");
                return;
            }
            found.Click();
            // Resyncing after the click lets the next command see any state the click changed.
            OpenUi.SyncAll();
            Console.WriteLine($"Pressed {describe(found)}.");
        }

        [HostCommand("set", "set <label> <value>", "set the field, slider, toggle or dropdown after that label; fires its callback")]
        private void set(string[] args, string rest)
        {
            List<UiComponent> components = shown().ToList();
            // The label grows one word at a time while at least one word is left for the value.
            // For "set Max speed 40", "Max" is tried before "Max speed", and the first label
            // followed by a settable control wins.
            for (int words = 1; words < args.Length; words++)
            {
                string label = string.Join(" ", args.Take(words));
                int at = components.FindIndex(c => matches(c, label));
                // The control may be the labelled component itself or any shown component after it
                // in walk order.
                UiComponent found = at < 0 ? null : components.Skip(at).FirstOrDefault(c => c.IsSettable || sliderTrack(c) != null);
                if (found == null)
                    continue;
                if (!found.IsEnabled)
                {
                    Console.WriteLine($"{describe(found)} is disabled.");
                    return;
                }
                if (found.IsSettable)
                    found.SetFromText(string.Join(" ", args.Skip(words)));
                else
                    pressTrack(found, float.Parse(args[words], CultureInfo.InvariantCulture));
                OpenUi.SyncAll();
                Console.WriteLine($"Set {describe(found)}.");
                return;
            }
            Console.WriteLine($"No field after '{rest}' is shown.");
        }

        [HostCommand("drag", "drag <text> <position>", "drag the row that shows that text by its handle to a position, 1 the first")]
        private void drag(string[] args, string rest)
        {
            // The last word is the 1-based position and the words before it are the row's text.
            string text = string.Join(" ", args.SkipLast(1));
            List<UiComponent> components = shown().ToList();
            // Walk order is pre-order, so an outer reorderable row is found before any reorderable
            // row nested inside it.
            UiComponent row = components.FirstOrDefault(r => r.Manipulators.OfType<Reorderable>().Any() && walk(r, onlyShown: true).Any(c => matches(c, text)));
            if (row == null || !int.TryParse(args.LastOrDefault(), out int position))
            {
                Console.WriteLine($"No row that can be dragged shows '{text}'.");
                return;
            }
            // Positions count only the parent's reorderable children. Position 1 becomes index 0
            // for Move.
            List<UiComponent> rows = components.First(c => c.ChildComponents.Contains(row)).ChildComponents.Where(c => c.Manipulators.OfType<Reorderable>().Any()).ToList();
            row.Manipulators.OfType<Reorderable>().First().Move(rows.IndexOf(row), position - 1);
            OpenUi.SyncAll();
            // rows was built before Move, so IndexOf still gives the row's starting place for the
            // message.
            Console.WriteLine($"Dragged {describe(row)} from {rows.IndexOf(row) + 1} to {position}.");
        }

        /// <summary>A slider that the mods draw themselves (a Min, a Max and a track that takes the pointer): its track, else null.</summary>
        private static UiComponent sliderTrack(UiComponent c)
            => c.GetType().GetProperty("Min") != null && c.GetType().GetProperty("Max") != null
                ? walk(c, onlyShown: false).Skip(1).FirstOrDefault(t => t.RootElement.HasCallbacks<PointerDownEvent>()) : null;

        /// <summary>The player presses the slider's track where the value lies, then lets go.</summary>
        private static void pressTrack(UiComponent slider, float value)
        {
            // Min and Max are read by reflection and converted to float, so a slider of any
            // numeric type works.
            float min = Convert.ToSingle(slider.GetType().GetProperty("Min").GetValue(slider));
            float max = Convert.ToSingle(slider.GetType().GetProperty("Max").GetValue(slider));
            VisualElement track = sliderTrack(slider).RootElement;
            // The value maps linearly across the track's width. With Min 0, Max 100 and a 200-wide
            // track, 25 becomes x = 50.
            var at = new Vector2((value - min) / (max - min) * track.worldBound.width, 0);
            // A press followed by a release at the same point acts as one click on the track.
            track.SendEvent(new PointerDownEvent { button = (int)MouseButton.LeftMouse, position = at });
            track.SendEvent(new PointerUpEvent { button = (int)MouseButton.LeftMouse, position = at });
        }

        /// <summary>The open UI's components that the player sees, in the order shown, with the floaters of those shown.</summary>
        private IEnumerable<UiComponent> shown()
        {
            // With nothing open there are no components, so click, set and drag find nothing.
            if (OpenUi == null)
                return Enumerable.Empty<UiComponent>();
            OpenUi.SyncAll();
            return walk(OpenUi, onlyShown: true);
        }

        private static IEnumerable<UiComponent> walk(UiComponent component, bool onlyShown)
        {
            // A hidden component hides its whole subtree and its floater, because the walk stops
            // there.
            if (onlyShown && !component.IsShown)
                yield break;
            // The component comes before its children, and its floater comes after them.
            yield return component;
            foreach (UiComponent child in component.ChildComponents)
                foreach (UiComponent c in walk(child, onlyShown))
                    yield return c;
            // Floater is invoked on each walk, so a floater that appears or disappears is
            // followed.
            if (component.Floater?.Invoke() is UiComponent floater)
                foreach (UiComponent c in walk(floater, onlyShown))
                    yield return c;
        }

        /// <summary>Whether the component shows that text, label or tooltip, alone or after its type's name (to tell apart two of one label).</summary>
        private static bool matches(UiComponent c, string text)
            => new[] { c.DisplayText, c.LabelText, c.TooltipText }.Where(t => t != null)
                .Any(t => string.Equals(t.Trim(), text.Trim(), StringComparison.OrdinalIgnoreCase)
                          || string.Equals($"{c.GetType().Name.Split('`')[0]} {t.Trim()}", text.Trim(), StringComparison.OrdinalIgnoreCase));

        private static void printTree(UiComponent component, int depth, string prefix = "")
        {
            // Children are indented two spaces per level. Hidden ones are still printed and marked
            // [hidden] by describe.
            Console.WriteLine(new string(' ', depth * 2) + prefix + describe(component));
            foreach (UiComponent child in component.ChildComponents)
                printTree(child, depth + 1);
            if (component.Floater?.Invoke() is UiComponent floater)
                printTree(floater, depth + 1, "floater: ");
        }

        private static string describe(UiComponent c)
        {
            // A generic type's name is cut at the backtick, so a name such as "Dropdown`1" shows
            // as "Dropdown". matches uses the same form.
            var parts = new List<string> { c.GetType().Name.Split('`')[0] };
            if (!string.IsNullOrEmpty(c.LabelText))
                parts.Add($"[{c.LabelText}]");
            if (!string.IsNullOrEmpty(c.DisplayText))
                parts.Add($"\"{c.DisplayText}\"");
            // DisplayValue is shown when it is not null. The text parts are shown only when they
            // are not empty.
            if (c.DisplayValue != null)
                parts.Add($"= {c.DisplayValue}");
            if (!string.IsNullOrEmpty(c.TooltipText))
                parts.Add($"(tooltip: {c.TooltipText})");
            if (c.ErrorText != null)
                parts.Add($"(error: {c.ErrorText})");
            if (c.BackgroundColor.HasValue)
                parts.Add($"(background: {c.BackgroundColor})");
            if (!c.IsEnabled)
                parts.Add("[disabled]");
            if (!c.IsShown)
                parts.Add("[hidden]");
            if (c.IsSelected)
                parts.Add("[selected]");
            return string.Join(" ", parts);
        }
    }
}
