// Stand-in for the game's alert icons of an inspector (not the game's code): the custom alerts shown.
using System.Collections.Generic;
using Mafi.Localization;
using Mafi.Unity.UiToolkit.Component;

namespace Mafi.Unity.Ui.Library
{
    public class AlertIndicator : UiComponent
    {
        public class Custom
        {
            public LocStrFormatted Message;
            public readonly string IconPath;

            public Custom(LocStrFormatted message, string iconPath)
            {
                Message = message;
                IconPath = iconPath;
            }
        }

        private readonly List<Custom> m_visible = new List<Custom>();

        public override string DisplayValue => string.Join("; ", m_visible.ConvertAll(c => c.Message.Value));

        public void CustomNotificationVisible(Custom notification, bool isVisible)
        {
            m_visible.Remove(notification);
            if (isVisible)
                m_visible.Add(notification);
        }
    }
}
