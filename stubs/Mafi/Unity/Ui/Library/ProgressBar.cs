// Stand-in for the game's progress bar (not the game's code): its value as a percent.
using Mafi.Unity.UiToolkit.Component;

namespace Mafi.Unity.Ui.Library
{
    public class ProgressBar : UiComponent, IComponentWithStateColor
    {
        public static readonly Px SIZE = new Px(20);

        private Percent m_value;
        private DisplayState m_state;

        public override string DisplayValue => m_value.ToString();

        public ProgressBar Value(Percent value)
        {
            m_value = value;
            return this;
        }

        public void SetState(DisplayState state) => m_state = state.ApplyOn(this, m_state);
    }
}
