// Stand-in for the game's speed control (not the game's code): pause and the speeds 1 to 3.
using System.Runtime.CompilerServices;
using Mafi.Core.Input;
using Mafi.Core.Simulation;

namespace Mafi.Unity.InputControl
{
    public class GameSpeedController
    {
        /// <summary>The highest speed index: indices are 0 (paused) and the speeds 1 to 3.</summary>
        public const int MAX_SPEED_INDEX = 3;

        private readonly SimLoopEvents m_simLoopEvents;
        private readonly IInputScheduler m_inputScheduler;
        private readonly ShortcutsManager m_shortcutsManager;

        public GameSpeedController(SimLoopEvents simLoopEvents, IInputScheduler inputScheduler, ShortcutsManager shortcutsManager)
        {
            m_simLoopEvents = simLoopEvents;
            m_inputScheduler = inputScheduler;
            m_shortcutsManager = shortcutsManager;
        }

        public bool IsPaused => m_simLoopEvents.IsSimPaused;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetCurrentSpeedIndex() => IsPaused ? 0 : m_simLoopEvents.SimSpeedMult.Min(MAX_SPEED_INDEX);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetSpeedIndex(int index)
        {
            index = index.Max(0).Min(MAX_SPEED_INDEX);
            if (index == 0)
            {
                RequestPause();
                return;
            }
            if (IsPaused)
                RequestResume();
            m_inputScheduler.ScheduleInputCmd(new GameSpeedChangeCmd(index));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RequestPause() => m_simLoopEvents.IsSimPaused = true;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RequestResume() => m_simLoopEvents.IsSimPaused = false;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void togglePause()
        {
            if (IsPaused)
                RequestResume();
            else
                RequestPause();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool InputUpdate()
        {
            if (m_shortcutsManager.IsDown(m_shortcutsManager.PauseGame))
                togglePause();
            else if (m_shortcutsManager.IsDown(m_shortcutsManager.IncreaseGameSpeed))
                SetSpeedIndex(GetCurrentSpeedIndex() + 1);
            else if (m_shortcutsManager.IsDown(m_shortcutsManager.DecreaseGameSpeed))
                SetSpeedIndex(GetCurrentSpeedIndex() - 1);
            else
                return false;
            return true;
        }
    }
}
