/*
 * Harmony patches on the research window constructor rearrange the research tree and lower the
 * pan-and-zoom minimum. Before each construction, the prefix records the grid positions of
 * available nodes, but only while no layout is marked applied, and then runs
 * ResearchTreeLayoutEngine top-to-bottom. If that throws, it logs and puts the recorded positions
 * back. After construction, the postfix writes MinZoomOverride into the tree view's m_minZoom
 * field through reflection. The static position map and flag are shared by every window, and
 * RestoreOriginalPositions clears the flag so the next construction records positions again.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using HarmonyLib;
using Mafi;
using Mafi.Core.Research;
using Mafi.Collections;
using Mafi.Unity.Ui.Research;
using COIExtended.Core.Research;

namespace COIExtended.Core.Harmony;

[HarmonyPatch]
[HarmonyPatchCategory("CompactResearchTreePatch")]
public static class CompactResearchTreePatch
{
    /// <summary>
    /// Read on each window construction, so a change affects windows built afterwards, not one
    /// already open.
    /// </summary>
    public static float MinZoomOverride { get; set; } = 0.01f;

    /// <summary>
    /// Keyed by proto, so recording a node again overwrites its entry instead of adding one;
    /// entries are never removed.
    /// </summary>
    private static readonly Dict<ResearchNodeProto, Vector2i> s_originalPositions = new Dict<ResearchNodeProto, Vector2i>();
    /// <summary>
    /// Set after a successful layout so later constructions don't record already rearranged
    /// positions as the originals.
    /// </summary>
    private static bool s_layoutApplied;
    /// <summary>
    /// Resolved once when the type initialises; if m_treeView isn't found, the conditional leaves
    /// s_minZoomField null and the postfix warns instead of throwing.
    /// </summary>
    private static readonly FieldInfo s_treeViewField = AccessTools.Field(typeof(ResearchWindow), "m_treeView");
    private static readonly FieldInfo s_minZoomField = s_treeViewField?.FieldType is not null
        ? AccessTools.Field(s_treeViewField.FieldType, "m_minZoom")
        : null;

    [HarmonyPatch(typeof(ResearchWindow), MethodType.Constructor, new System.Type[]
    {
        typeof(ResearchManager),
        typeof(Mafi.Core.Input.IInputScheduler),
        typeof(Mafi.NewInstanceOf<ResearchDetailUi>),
        typeof(Mafi.Unity.InputControl.ShortcutsManager)
    })]
    [HarmonyPrefix]
    public static void ResearchWindowCtorPrefix(ResearchManager researchManager)
    {
        if (researchManager is null)
        {
            return;
        }

        try
        {
            if (!s_layoutApplied)
            {
                foreach (ResearchNode node in researchManager.AllNodes)
                {
                    // Unavailable nodes are not recorded, so a restore doesn't set their
                    // positions.
                    if (node.IsNotAvailable())
                    {
                        continue;
                    }

                    s_originalPositions[node.Proto] = node.Proto.GridPosition;
                }
            }

            // The layout runs on every construction, while the recorded originals come only from
            // before the first successful run.
            ResearchTreeLayoutEngine.ApplyLayout(
                researchManager.AllNodes,
                ResearchTreeLayoutEngine.FlowDirection.TopToBottom);
            s_layoutApplied = true;
        }
        catch (Exception ex)
        {
            Log.Error($"CompactResearchTreePatch failed: {ex.Message}");
            // Restoring also resets s_layoutApplied, so the next window records positions afresh.
            RestoreOriginalPositions();
        }
    }

    [HarmonyPatch(typeof(ResearchWindow), MethodType.Constructor, new System.Type[]
    {
        typeof(ResearchManager),
        typeof(Mafi.Core.Input.IInputScheduler),
        typeof(Mafi.NewInstanceOf<ResearchDetailUi>),
        typeof(Mafi.Unity.InputControl.ShortcutsManager)
    })]
    [HarmonyPostfix]
    public static void ResearchWindowCtorPostfix(ResearchWindow __instance)
    {
        try
        {
            if (s_treeViewField == null || s_minZoomField == null)
            {
                Log.Warning("CompactResearchTreePatch: Could not resolve PanAndZoom reflection targets.");
                return;
            }

            object panAndZoom = s_treeViewField.GetValue(__instance);
            if (panAndZoom is null)
            {
                return;
            }

            s_minZoomField.SetValue(panAndZoom, MinZoomOverride);
        }
        catch (Exception ex)
        {
            Log.Error($"CompactResearchTreePatch zoom override failed: {ex.Message}");
        }
    }

    /// <summary>
    /// Writes back every recorded position and clears the applied flag, so the next constructor
    /// prefix records positions again before laying out.
    /// </summary>
    public static void RestoreOriginalPositions()
    {
        foreach (KeyValuePair<ResearchNodeProto, Vector2i> entry in s_originalPositions)
        {
            entry.Key.GridPosition = entry.Value;
        }

        s_layoutApplied = false;
    }
}
