/*
 * Builds a HUD column that keeps references to the game speed, calendar, weather, inspector, input
 * and simulation services. On construction it records the current game-speed index and then
 * applies HUD adjustments. Helper methods route pause and resume requests through the game speed
 * controller, hand the tweaks window controller to the input manager's toggle, and read the
 * simulation speed multiplier.
 */
using Mafi;
using Mafi.Base;
using Mafi.Core;
using Mafi.Core.Environment;
using Mafi.Core.Simulation;
using Mafi.Unity;
using Mafi.Unity.InputControl;
using Mafi.Unity.Ui;
using Mafi.Unity.Ui.Hud;
using Mafi.Unity.Ui.Library;
using Mafi.Unity.UiToolkit.Component;
using Mafi.Unity.UiToolkit.Library;
using static COIExtended.Tweaks.UI.ExtendedUIExtensions;

namespace COIExtended.Tweaks.UI;

[GlobalDependency(RegistrationMode.AsEverything)]
public partial class HudManager : Column, IHotReloadUi
{
    private readonly HudController m_hudControls;
    private readonly GameSpeedController m_gameSpeedController;
    private readonly TweaksWindow.Controller m_tweaksWindow;
    private readonly ICalendar m_calendar;
    private readonly IWeatherManager m_weatherManager;
    private readonly InspectorsManager m_inspectorManager;
    private readonly AllImplementationsOf<Mafi.Core.Mods.IMod> m_allMods;
    private readonly IUnityInputMgr m_inputMgr;
    private readonly SimLoopEvents m_simLoopEvents;
    private Display m_speedDisplay;
    /// <summary>
    /// Last known speed index, seeded from the game speed controller in the constructor before any
    /// adjustments run.
    /// </summary>
    private int m_currentSpeedIndex;

    public HudManager(HudController hudControls, GameSpeedController gameSpeedController,
        TweaksWindow.Controller tweaksWindow, IWeatherManager weatherManager, ICalendar calendar,
         IUnityInputMgr inputMgr, SimLoopEvents simLoopEvents, AllImplementationsOf<Mafi.Core.Mods.IMod> allMods,
         InspectorsManager inspectorManager)
    {
        m_hudControls = hudControls;
        m_gameSpeedController = gameSpeedController;
        m_tweaksWindow = tweaksWindow;
        m_weatherManager = weatherManager;
        m_calendar = calendar;
        m_inputMgr = inputMgr;
        m_simLoopEvents = simLoopEvents;
        m_allMods = allMods;
        m_inspectorManager = inspectorManager;
        m_currentSpeedIndex = m_gameSpeedController.GetCurrentSpeedIndex();

        // Runs only after every field is assigned, so the adjustments can rely on the injected
        // services and on m_currentSpeedIndex already holding the starting speed.
        ApplyHudAdjustments();
    }

    private void ToggleTweaksMenu()
    {
        // Toggling goes through the input manager rather than calling Open on the controller, so
        // the same call both shows and hides the tweaks window.
        m_inputMgr.ToggleController(m_tweaksWindow);
    }

    private int GetSimSpeedMult()
    {
        return m_simLoopEvents.SimSpeedMult;
    }

    private void handleTogglePause()
    {
        // Reads the paused state and requests the opposite, so one call works as a pause/resume
        // switch; changes are requested from the controller rather than set directly.
        if (m_gameSpeedController.IsPaused)
        {
            m_gameSpeedController.RequestResume();
        }
        else
        {
            m_gameSpeedController.RequestPause();
        }
    }


    public void DisposeForHotReload()
    {

    }
}
