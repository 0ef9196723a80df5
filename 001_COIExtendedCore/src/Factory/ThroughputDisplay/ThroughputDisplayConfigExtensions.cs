/*
 * Reads and writes an optional display angle in entity config data under the "DisplayAngle" key,
 * using AngleDegrees1f's own serialize and deserialize pair.
 */
using Mafi;
using Mafi.Core.Entities;

namespace COIExtended.Core.Factory.ThroughputDisplay;

public static class ThroughputDisplayConfigExtensions {
    public static AngleDegrees1f? GetDisplayAngle(this EntityConfigData data) =>
        data.Get("DisplayAngle", AngleDegrees1f.Deserialize);

    public static void SetDisplayAngle(this EntityConfigData data, AngleDegrees1f? value) =>
        data.Set("DisplayAngle", value, AngleDegrees1f.Serialize);
}
