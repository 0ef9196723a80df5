// Stand-in for the game's UI (not the game's code): a status text in the colour of its state.
using Mafi.Localization;
using Mafi.Unity.UiToolkit.Component;
using Mafi.Unity.UiToolkit.Library;

namespace Mafi.Unity.Ui.Library
{
    public class StatusDisplay : Label, IComponentWithStateColor
    {
        private DisplayState m_state;

        public StatusDisplay StateImportant() => this;

        public void SetState(DisplayState state) => m_state = state.ApplyOn(this, m_state);

        public StatusDisplay As(LocStrFormatted status, DisplayState state)
        {
            Value(status);
            SetState(state);
            return this;
        }

        public StatusDisplay AsWorking() => As(new LocStrFormatted("Working"), DisplayState.Positive);
        public StatusDisplay AsIdle() => As(new LocStrFormatted("Idle"), DisplayState.Warning);
        public StatusDisplay AsPaused() => As(new LocStrFormatted("Paused"), DisplayState.Neutral);
        public StatusDisplay AsBroken() => As(new LocStrFormatted("Broken"), DisplayState.Error);
        public StatusDisplay AsNoWorkers() => As(new LocStrFormatted("No workers"), DisplayState.Error);
        public StatusDisplay AsNoPower() => As(new LocStrFormatted("No power"), DisplayState.Error);
        public StatusDisplay AsNoComputing() => As(new LocStrFormatted("No computing"), DisplayState.Error);
        public StatusDisplay AsNoUnity() => As(new LocStrFormatted("No Unity"), DisplayState.Error);
        public StatusDisplay AsWaitingForInput() => As(new LocStrFormatted("Waiting for input"), DisplayState.Warning);
        public StatusDisplay AsFullOutput() => As(new LocStrFormatted("Output full"), DisplayState.Warning);
    }
}
