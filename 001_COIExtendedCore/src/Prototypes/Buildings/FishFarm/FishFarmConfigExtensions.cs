/*
 * Reads and writes fish farm settings in an entity's config data under fixed string keys. Bait
 * enablement is stored as a nullable bool, and the bait product and two fish types are stored as
 * product id strings. Getters return null when a key is absent, so callers can tell an unset value
 * from a stored one. Each getter must use the same key string as its setter.
 */
using Mafi;
using Mafi.Core.Entities;
using Mafi.Core.Products;

namespace COIExtended.Core.Prototypes.Buildings.FishFarm;

/// <summary>
/// Extension methods for getting and setting FishFarm configuration data.
/// </summary>
public static class FishFarmConfigExtensions
{
    public static bool? GetIsBaitEnabled(this EntityConfigData data)
    {
        return data.GetBool("IsBaitEnabled");
    }

    public static void SetIsBaitEnabled(this EntityConfigData data, bool? value)
    {
        data.SetBool("IsBaitEnabled", value);
    }
    
    /// <summary>
    /// A missing key gives null. A stored string is wrapped as an ID without checking that the
    /// product exists.
    /// </summary>
    public static ProductProto.ID? GetBaitProduct(this EntityConfigData data)
    {
        Option<string> productId = data.GetString("BaitProduct");
        return productId.HasValue ? new ProductProto.ID(productId.Value) : null;
    }

    public static void SetBaitProduct(this EntityConfigData data, ProductProto.ID value)
    {
        data.SetString("BaitProduct", value.Value);
    }

    /// <summary>
    /// FishTypeA and FishTypeB are independent keys, each read and written the same way.
    /// </summary>
    public static ProductProto.ID? GetFishTypeA(this EntityConfigData data)
    {
        Option<string> fishTypeId = data.GetString("FishTypeA");
        return fishTypeId.HasValue ? new ProductProto.ID(fishTypeId.Value) : null;
    }

    public static void SetFishTypeA(this EntityConfigData data, ProductProto.ID value)
    {
        data.SetString("FishTypeA", value.Value);
    }

    public static ProductProto.ID? GetFishTypeB(this EntityConfigData data)
    {
        Option<string> fishTypeId = data.GetString("FishTypeB");
        return fishTypeId.HasValue ? new ProductProto.ID(fishTypeId.Value) : null;
    }

    public static void SetFishTypeB(this EntityConfigData data, ProductProto.ID value)
    {
        data.SetString("FishTypeB", value.Value);
    }
    
}
