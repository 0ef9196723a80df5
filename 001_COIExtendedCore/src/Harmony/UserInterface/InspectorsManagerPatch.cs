/*
 * Empty class in the InspectorManagerPatch category, with no patch methods.
 */
using HarmonyLib;

namespace COIExtended.Core.Harmony.UserInterface
{
    
    [HarmonyPatchCategory("InspectorManagerPatch")]
    [HarmonyPatch]
    public class InspectorsManagerPatch
    {
    }
}
