/*
 * Hooks an extra tab into the game's new-game window once the main menu is up. The constructor
 * reaches into the game's private objects through reflection helpers to find the current scene,
 * and outside the main menu it does nothing. If the menu controller already exists it runs
 * InitializeMainMenuSteps at once; otherwise a throwaway Unity object polls for the controller and
 * then calls the same method. InitializeMainMenuSteps walks from the menu to the new-game window's
 * tab container and adds the shared MapSettingsWindow instance as a tab, unless that tab is
 * already there.
 */
using System;
using Mafi.Core.Mods;
using Mafi.Unity;
using Mafi.Unity.MainMenu;
using Mafi.Unity.MainMenu.NewGame;
using Mafi;
using Mafi.Unity.UiToolkit.Library;
using Mafi.Localization;
using Mafi.Core.Game;
using System.Collections.Generic;
using COIExtended.Core.UserInterface.World;
using Mafi.Serialization;
using Mafi.Core;
using COIExtended.Core.UserSettings;

namespace COIExtended.Core
{
    public class MainExtended
    {
        private readonly GameMainMb m_gameMainMb;
        private readonly Main m_main;

        public MainExtended(GameMainMb mainMb)
        {
            // A null mainMb fails immediately. The main object and a current scene are then
            // required, and if either is absent the constructor throws rather than returning.
            m_gameMainMb = mainMb ?? throw new ArgumentNullException(nameof(mainMb));

            // Get private field m_main
            var mainOption = mainMb.GetPrivateProperty<Option<Main>>("m_main");
            if (!mainOption.HasValue)
            {
                throw new Exception("[COIExtended] Mod is broken: m_main is not initialized in GameMainMb.");
            }
            m_main = mainOption.Value;

            // Access scene
            var sceneOption = m_main.CurrentScene;
            if (!sceneOption.HasValue)
            {
                throw new Exception("[COIExtended] Mod is broken: scene is not initialized in Main.");
            }

            string currentSceneType = sceneOption.Value.GetType().Name ?? "None";
            // The scene is recognised by its runtime type name, so only a type named exactly
            // MainMenuScene counts.
            bool isMainMenu = currentSceneType == "MainMenuScene";
            Log.Info($"[COIExtended] Current scene is {currentSceneType}. Is MainMenuScene: {isMainMenu}");

            if (!isMainMenu)
            {
                // Not main menu yet, skip (and no polling here)
                return;
            }

            // Try to access controller
            var mainMenuControllerObject = sceneOption.Value.GetPrivateProperty<object>("m_mainMenuController");
            // A non-null controller means setup runs synchronously and no poller is created.
            if (mainMenuControllerObject != null)
            {
                // Main menu already available, initialize steps immediately
                InitializeMainMenuSteps(mainMenuControllerObject);
                return;
            }

            // Else: m_mainMenuController not available yet, and this is MainMenuScene - start polling
            Log.Info("[COIExtended] m_mainMenuController is null; starting polling.");
            // The poller gets its own GameObject so it can run a coroutine, and it destroys that
            // object after it succeeds.
            var pollerGameObject = new UnityEngine.GameObject("COIExtendedPoller");
            var poller = pollerGameObject.AddComponent<PollerMonoBehaviour>();
            poller.StartPolling(sceneOption.Value, this);
        }

        private void InitializeMainMenuSteps(object mainMenuControllerObject)
        {
            var mainMenuScreen = mainMenuControllerObject.GetPrivateProperty<MainMenuScreen>("m_mainMenu");
            if (!(mainMenuScreen is MainMenuScreen mainMenu))
            {
                throw new Exception("[COIExtended] m_mainMenu is null or not a MainMenuScreen.");
            }

            // The menu's handleNewGame is invoked before m_newGameWindow and its m_window are
            // read. A missing window or tab container ends setup with a log line instead of an
            // exception.
            mainMenu.Call("handleNewGame");

            Log.Info("[COIExtended] Grabbing new game window");
            var newGameWindowObject = mainMenu.GetPrivateProperty<object>("m_newGameWindow");
            if (newGameWindowObject == null)
            {
                Log.Info("[COIExtended] Cannot find new game window.");
                return;
            }

            var windowOption = newGameWindowObject.GetPrivateProperty<Option<NewGameWindow>>("m_window");
            if (!windowOption.HasValue)
            {
                Log.Info("[COIExtended] Cannot find new game window.");
                return;
            }

            var window = windowOption.Value;

            Log.Info("[COIExtended] Grabbing tab container");
            var tabContainer = window.GetPrivateProperty<TabContainer>("m_tabContainer");
            if (tabContainer == null)
            {
                Log.Info("[COIExtended] Cannot find tab container.");
                return;
            }

            Log.Info("[COIExtended] Checking for tab instance");
            // A single MapSettingsWindow instance is shared: it is created only when none exists,
            // and the ContainsTab check stops that instance from being added twice if setup runs
            // again.
            if (MapSettingsWindow.CurrentInstance == null)
            {
                MapSettingsWindow.CreateNewInstance();
                Log.Info("[COIExtended] Creating new RWG options tab");
            }

            if (tabContainer.ContainsTab(MapSettingsWindow.CurrentInstance))
            {
                Log.Info("[COIExtended] Window already exists");
                return;
            }

            Log.Info("[COIExtended] Adding RWG tab");
            tabContainer.AddTab("RWG Options".AsLoc(), MapSettingsWindow.CurrentInstance, "Assets/Unity/UserInterface/WorldMap/Village.svg", "RWG Added by COIExtended.Core".AsLoc(), false, true, 2);
        }

        /// <summary>
        /// Checks the scene for its menu controller every 0.1 seconds until it appears, then runs
        /// setup once and destroys its own GameObject, which also ends the coroutine.
        /// </summary>
        private class PollerMonoBehaviour : UnityEngine.MonoBehaviour
        {
            private IGameScene m_scene;
            private MainExtended m_mainExtended;

            public void StartPolling(IGameScene scene, MainExtended mainExtended)
            {
                m_scene = scene;
                m_mainExtended = mainExtended;
                StartCoroutine(PollCoroutine());
            }

            private System.Collections.IEnumerator PollCoroutine()
            {
                // There is no limit on attempts; the loop ends only when the controller is found
                // or the GameObject is destroyed.
                while (true)
                {
                    var mainMenuControllerObject = m_scene.GetPrivateProperty<object>("m_mainMenuController");
                    if (mainMenuControllerObject != null)
                    {
                        Log.Info("[COIExtended] Main menu initialized, running mod init.");
                        m_mainExtended.InitializeMainMenuSteps(mainMenuControllerObject);
                        UnityEngine.Object.Destroy(gameObject);
                        yield break;
                    }
                    yield return new UnityEngine.WaitForSeconds(0.1f);
                }
            }
        }
    }
}
