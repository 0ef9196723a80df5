// The host's open command: a window opened by its type name, as the game opens it (through its
// controller when it has one); what the game shows becomes what is open for ui, click and set.
using System;
using System.Linq;
using Mafi;
using Mafi.Unity.InputControl;
using Mafi.Unity.Ui;
using Mafi.Unity.UiToolkit.Component;
using Mafi.Unity.UiToolkit.Library;

namespace GameHost
{
    public sealed partial class Game
    {
        [HostCommand("open", "open <Window>", "a window (NewGameWindow, SettingsWindow, WorldMapWindow, ...)")]
        private void open(string[] args, string name)
        {
            Type[] types = Mods.Select(m => m.GetType().Assembly).Prepend(typeof(UiComponent).Assembly).Distinct()
                .SelectMany(a => a.GetTypes()).Where(t => !t.IsAbstract && !t.ContainsGenericParameters).ToArray();
            Type type = types.FirstOrDefault(t => string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase)
                && (typeof(UiComponent).IsAssignableFrom(t) || typeof(IUnityInputController).IsAssignableFrom(t)));
            if (type == null)
            {
                Console.WriteLine($"No window named {name}.");
                return;
            }
            // A window with a controller opens through it, as the game does; the controller is the one the game holds.
            Type controllerType = types.FirstOrDefault(t => isControllerOf(t, type));
            if (controllerType != null || typeof(IUnityInputController).IsAssignableFrom(type))
                Resolver.Resolve<UnityInputManager>().ActivateNewController((IUnityInputController)Resolver.Resolve(controllerType ?? type));
            else
                OpenUi = (UiComponent)Resolver.Resolve(type);
            Console.WriteLine($"Opened {type.Name}.");
        }

        private static bool isControllerOf(Type controller, Type window)
        {
            for (Type t = controller.BaseType; t != null; t = t.BaseType)
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(WindowController<>) && t.GetGenericArguments()[0] == window)
                    return true;
            return false;
        }

        /// <summary>What the game shows (a window or an inspector it opens) becomes what is open.</summary>
        private void followUiRoot()
        {
            OpenUi = null;
            var uiRoot = Resolver.Resolve<UiRoot>();
            uiRoot.WindowShown += shown => OpenUi = shown;
            uiRoot.WindowHidden += hidden =>
            {
                if (OpenUi == hidden)
                    OpenUi = null;
            };
        }
    }
}
