/*
 * Rewrites a machine prototype builder's animation list just before BuildAndAdd runs, so that each
 * pause-style animation plays in linear mode. Prefix reads the builder's AnimationParams and
 * builds a new list from it. In that list each AnimationWithPauseParams is rebuilt with
 * Mode.Linear and every other entry is kept as is. The new list is stored back before the original
 * method continues.
 */
using System.Reflection;
using HarmonyLib;
using Mafi;
using Mafi.Collections;
using Mafi.Core;
using Mafi.Core.Entities;
using Mafi.Core.Entities.Animations;
using Mafi.Core.Factory.Machines;
using Mafi.Core.Maintenance;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;
using static Mafi.Core.Factory.Machines.MachineProtoBuilder;

namespace COIExtended.Core.Harmony.Entities
{
    [HarmonyPatch]
    [HarmonyPatchCategory("MachineProtoBuilderPatch")]
    public static class MachineProtoBuilderPatch
    {
        [HarmonyTargetMethod]
        public static MethodBase TargetMethod()
        {
            // The target is looked up by name on MachineProtoBuilderStateBase.
            return AccessTools.Method(typeof(MachineProtoBuilderStateBase), "BuildAndAdd");
        }

        [HarmonyPrefix]
        public static bool Prefix(MachineProtoBuilderStateBase __instance)
        {
            var animationParams = __instance.GetPrivateProperty<Mafi.Collections.Lyst<Mafi.Core.Entities.Animations.AnimationParams>>("AnimationParams");

            // A null or empty list is left untouched.
            if (animationParams != null && animationParams.Count > 0)
            {
                var newParams = new Mafi.Collections.Lyst<Mafi.Core.Entities.Animations.AnimationParams>();

                foreach (var param in animationParams)
                {
                    // Only the mode changes: duration, pause point, pause length, base speed and
                    // state name are copied over.
                    if (param is Mafi.Core.Entities.Animations.AnimationWithPauseParams p)
                    {
                        newParams.Add(new Mafi.Core.Entities.Animations.AnimationWithPauseParams(
                            p.TotalDuration,
                            Mafi.Core.Entities.Animations.AnimationWithPauseParams.Mode.Linear,
                            p.PauseAt,
                            p.PauseForDuration,
                            p.BaseSpeed,
                            p.AnimationStateName
                        ));
                    }
                    else
                    {
                        newParams.Add(param);
                    }
                }

                __instance.SetPrivateProperty("AnimationParams", newParams);
            }

            // Returning true lets the original BuildAndAdd run with the rewritten list.
            return true;
        }
    }
}
