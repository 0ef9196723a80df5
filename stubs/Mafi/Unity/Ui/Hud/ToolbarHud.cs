// Stand-in for the game's toolbar (not the game's code): the tool buttons added, with their shortcuts
// registered in the input manager; pressing one turns its tool on or off.
using System;
using System.Collections.Generic;
using Mafi.Localization;
using Mafi.Unity.InputControl;
using Mafi.Unity.UiStatic.Toolbar;

namespace Mafi.Unity.Ui.Hud
{
    public class ToolbarHud : Mafi.Unity.UiToolkit.Library.Row
    {
        public sealed class ToolButton
        {
            public string Title;
            public IToolbarItemController Controller;
            public string IconPath;
            public float Order;
        }

        private readonly IUnityInputMgr m_inputMgr;

        public readonly List<ToolButton> ToolButtons = new List<ToolButton>();

        public ToolbarHud(IUnityInputMgr inputMgr)
        {
            m_inputMgr = inputMgr;
        }

        public void AddToolButton(LocStrFormatted title, IToolbarItemController controller, string iconPath, float order, Func<ShortcutsManager, KeyBindings> shortcut)
        {
            ToolButtons.Add(new ToolButton { Title = title.Value, Controller = controller, IconPath = iconPath, Order = order });
            Add(new Mafi.Unity.UiToolkit.Library.ButtonText(title, () => m_inputMgr.ToggleController(controller)));
            m_inputMgr.RegisterGlobalShortcut(shortcut, controller);
        }
    }
}
