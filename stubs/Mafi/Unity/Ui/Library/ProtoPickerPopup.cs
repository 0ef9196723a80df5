// Stand-in for the game's UI (not the game's code): a popup that opens from a button and lists protos to
// pick; pressing one picks it and closes the popup. While open it is the button's floater.
using System;
using System.Collections.Generic;
using Mafi.Core.Prototypes;
using Mafi.Localization;
using Mafi.Unity.UiToolkit.Component;
using Mafi.Unity.UiToolkit.Library;

namespace Mafi.Unity.Ui.Library
{
    public class ProtoPickerPopup<T> : Column where T : Proto
    {
        private readonly Func<IEnumerable<T>> m_protos;
        private readonly Func<T, Button> m_itemFactory;
        private readonly Action<T> m_onPicked;
        private readonly Button m_anchor;

        public ProtoPickerPopup(Func<IEnumerable<T>> protos, Func<T, Button> itemFactory, Action<T> onPicked, Button anchor,
            LocStrFormatted title, ProtoPickerConfig config, bool closeOnPick, bool showSearch)
        {
            m_protos = protos;
            m_itemFactory = itemFactory;
            m_onPicked = onPicked;
            m_anchor = anchor;
            DisplayText = title.Value;
            anchor.OnClick(Open);
        }

        /// <summary>Lists the protos the provider gives now.</summary>
        public void Open()
        {
            Clear();
            foreach (T proto in m_protos())
            {
                T picked = proto;
                Add(m_itemFactory(proto).OnClick(() => pick(picked)));
            }
            m_anchor.Floater = () => this;
        }

        private void pick(T proto)
        {
            m_anchor.Floater = null;
            m_onPicked(proto);
        }
    }
}
