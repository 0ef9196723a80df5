/*
 * Extends the game speed controller so speed indices run from 0 to 15, where 0 means paused and 1
 * to 15 are sent as a GameSpeedChangeCmd with that same index. GetCurrentSpeedIndex, SetSpeedIndex
 * and RequestResume cooperate through _lastSpeedIndex, so resuming restores the last speed that
 * was chosen. The InputUpdate prefix replaces the original shortcut handling and routes every
 * speed change through the patched SetSpeedIndex. The controller's private fields are read by
 * reflection on every call.
 */
using COIExtended.Tweaks.Extensions;
using HarmonyLib;
using Mafi;
using Mafi.Core.Input;
using Mafi.Core.Simulation;
using Mafi.Unity.InputControl;

namespace COIExtended.Tweaks.Tweaks.HarmonyPatches;

[HarmonyPatch]
[HarmonyPatchCategory("GameSpeedPatches")]
[HarmonyPriority(2)]
public static class GameSpeedControllerPatches {
    /// <summary>
    /// Holds the last nonzero index given to SetSpeedIndex, which the RequestResume postfix
    /// replays. It starts at 1, so a resume before any speed change asks for speed 1. Being static,
    /// it is shared by all controller instances.
    /// </summary>
    private static int _lastSpeedIndex = 1;

    /// <summary>
    ///     Patch to ensure that GetCurrentSpeedIndex always returns a valid speed index.
    /// </summary>
    [HarmonyPatch(typeof(GameSpeedController), "GetCurrentSpeedIndex")]
    [HarmonyPostfix]
    public static void PatchGetCurrentSpeedIndex(
        ref int __result,
        GameSpeedController __instance) {
        var simLoopEvents =
            (ISimLoopEvents)AccessTools.Field(typeof(GameSpeedController), "m_simLoopEvents")
                                       .GetValue(__instance);
        // The index and the sim speed multiplier are treated as the same number, with pause
        // reported as 0.
        __result = simLoopEvents.IsSimPaused ? 0 : simLoopEvents.SimSpeedMult;
    }

    /// <summary>
    ///     Patch to ensure that SetSpeedIndex can handle a speed index from 0 to 15 and the game correctly pauses.
    /// </summary>
    [HarmonyPatch(typeof(GameSpeedController), "SetSpeedIndex")]
    [HarmonyPrefix]
    public static bool PatchSetSpeedIndex(int index, GameSpeedController __instance) {
        // Indices outside 0 to 15 fall through to the original method untouched.
        if (index is < 0 or > 15) {
            return true;
        }

        var inputScheduler =
            (IInputScheduler)AccessTools.Field(typeof(GameSpeedController), "m_inputScheduler")
                                        .GetValue(__instance);
        var simLoopEvents =
            (ISimLoopEvents)AccessTools.Field(typeof(GameSpeedController), "m_simLoopEvents")
                                       .GetValue(__instance);

        // _lastSpeedIndex is set before RequestResume, so its postfix also schedules this index.
        if (index > 0) {
            _lastSpeedIndex = index;

            if (simLoopEvents.IsSimPaused) {
                __instance.RequestResume();
            }

            inputScheduler.ScheduleInputCmd(new GameSpeedChangeCmd(index));
        } else {
            // Index 0 leaves _lastSpeedIndex alone, so a later resume brings back the earlier
            // speed.
            __instance.RequestPause();
        }

        return false;
    }
    
    [HarmonyPatch(typeof(GameSpeedController), "RequestResume")]
    [HarmonyPostfix]
    public static void PatchRequestResume(GameSpeedController __instance) {
        var inputScheduler =
            (IInputScheduler)AccessTools.Field(typeof(GameSpeedController), "m_inputScheduler")
                                        .GetValue(__instance);
        // Runs after the original resume. For example, choosing 7 and then 0 pauses the game, and
        // the resume schedules speed 7 again.
        inputScheduler.ScheduleInputCmd(new GameSpeedChangeCmd(_lastSpeedIndex));
    }

    /// <summary>
    ///     Patch to ensure that the game has a valid speed index after input update.
    /// </summary>
    [HarmonyPatch(typeof(GameSpeedController), "InputUpdate")]
    [HarmonyPrefix]
    public static bool PatchInputUpdate(GameSpeedController __instance, ref bool __result) {
        var shortcutsManager =
            (ShortcutsManager)AccessTools.Field(typeof(GameSpeedController), "m_shortcutsManager")
                                         .GetValue(__instance);
        var simLoopEvents =
            (ISimLoopEvents)(AccessTools.Field(typeof(GameSpeedController), "m_simLoopEvents")
                                        .GetValue(__instance));

        // While a text field has focus, no shortcut is handled and false is reported.
        if (UnityInputManager.IsInputFieldFocused()) {
            __result = false;

            return false;
        }

        // Shortcuts are checked in a fixed order and the first one found down wins; the original
        // InputUpdate never runs.
        if (shortcutsManager.IsDown(shortcutsManager.PauseGame) ||
            shortcutsManager.IsDown(shortcutsManager.SetGameSpeedTo0)) {
            __instance.Call("togglePause");
            __result = true;

            return false;
        }

        if (shortcutsManager.IsDown(shortcutsManager.SetGameSpeedTo1)) {
            __instance.SetSpeedIndex(1);
            __result = true;

            return false;
        }

        if (shortcutsManager.IsDown(shortcutsManager.SetGameSpeedTo2)) {
            __instance.SetSpeedIndex(2);
            __result = true;

            return false;
        }

        if (shortcutsManager.IsDown(shortcutsManager.SetGameSpeedTo3)) {
            __instance.SetSpeedIndex(3);
            __result = true;

            return false;
        }

        if (shortcutsManager.IsDown(shortcutsManager.IncreaseGameSpeed)) {
            int currentIndex = simLoopEvents.SimSpeedMult;
            // Capping at 14 before adding 1 keeps the result at most 15, so multiplier 3 gives 4
            // and both 14 and 15 give 15.
            int newIndex = currentIndex.Min(15 - 1) + 1;
            __instance.SetSpeedIndex(newIndex);
            __result = true;

            return false;
        }

        // When no speed shortcut is down, the update reports that nothing was handled.
        if (!shortcutsManager.IsDown(shortcutsManager.DecreaseGameSpeed)) {
            __result = false;

            return false;
        }

        int indexBeforeDecrease = simLoopEvents.SimSpeedMult;
        // The result is floored at 0, which SetSpeedIndex treats as pause, so multiplier 1 gives 0
        // and pauses the game.
        int decreasedIndex = (indexBeforeDecrease - 1).Max(0);
        __instance.SetSpeedIndex(decreasedIndex);
        __result = true;

        return false;
    }
    
}
