using Mafi;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Entities.Animations;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Factory.Machines;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;

namespace COIExtended.Core.Entities.FrackingWell;

/// <summary>
/// A well that pumps a resource out of the ground around it, like a ground-water pump: the mined
/// product is a resource in the ground, and the well warns when the deposit under it falls below
/// NotifyWhenBelow of what it held.
/// </summary>
public class FrackingWellProto : MachineProto
{
    public readonly string ResourceDescription;
    public readonly VirtualResourceProductProto MinedProduct;
    public readonly Percent NotifyWhenBelow;
    public readonly Percent BuffersMultiplier;

    public FrackingWellProto(ID id, Str strings, string resourceDescription, VirtualResourceProductProto minedProduct, Percent notifyWhenBelow,
        EntityLayout layout, EntityCosts costs, Electricity electricityConsumed, Percent buffersMultiplier,
        ImmutableArray<AnimationParams> animationParams, Gfx graphics)
        : base(id, strings, layout, graphics, costs, electricityConsumed)
    {
        ResourceDescription = resourceDescription;
        MinedProduct = minedProduct;
        NotifyWhenBelow = notifyWhenBelow;
        BuffersMultiplier = buffersMultiplier;
        AnimationParams = animationParams;
    }
}
