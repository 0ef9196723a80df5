/*
 * Declares a fracking well machine prototype through a fluent builder. Start creates a State, the
 * caller chains setters such as SetMinedProduct and NotifyWhenBelow, and BuildAndAdd assembles the
 * FrackingWellProto and adds it to the prototype database.
 */
using Mafi;
using Mafi.Core.Entities.Static;
using Mafi.Core.Factory.Machines;
using Mafi.Core.Input;
using Mafi.Core.Prototypes;
using Mafi.Core.Utils;
using Mafi.Core.Products;
using Mafi.Core.Terrain;
using UnityEngine;
using Mafi.Core;
using Mafi.Core.Mods;

namespace COIExtended.Core.Entities.FrackingWell;

/// <summary>
/// FrackingWell - prototype declaration
/// </summary>

public sealed class FrackingWellProtoBuilder : MachineProtoBuilder
{
    public FrackingWellProtoBuilder(ProtoRegistrator registrator)
        : base(registrator)
    {
    }

    /// <summary>
    /// The returned State keeps this builder, which gives it the ProtosDb used by SetMinedProduct.
    /// </summary>
    public State Start(string name, string resourceDescription, MachineProto.ID machineId)
    {
        return new State(this, machineId, name, resourceDescription);
    }



    public class State : StateBase<State>
    {
        /// <summary>
        /// Stays empty until SetMinedProduct runs; BuildAndAdd throws "Mined product has to be
        /// set." if it is still empty.
        /// </summary>
        private Option<VirtualResourceProductProto> m_minedProduct;
        private Percent m_notifyWhenBelow;
        private readonly string m_resourceDescription;

        public State(FrackingWellProtoBuilder builder, MachineProto.ID protoId, string name, string resourceDescription)
            : base(builder, protoId, name, "fracking well name")
        {
            this.m_resourceDescription = resourceDescription;
            // Default threshold, kept unless NotifyWhenBelow overrides it.
            this.m_notifyWhenBelow = 25.Percent();
        }

        [MustUseReturnValue]
        public State SetMinedProduct(global::Mafi.Core.Prototypes.Proto.ID productId)
        {
            // Throws if productId is not registered as a VirtualResourceProductProto, so that
            // product must be added first.
            m_minedProduct = Builder.ProtosDb.GetOrThrow<VirtualResourceProductProto>(productId);
            return this.ShowVirtualResourcesOnCreation(m_minedProduct.Value);
        }

        [MustUseReturnValue]
        public State NotifyWhenBelow(Percent notifyWhenBelow)
        {
            this.m_notifyWhenBelow = notifyWhenBelow;
            return this;
        }

        public FrackingWellProto BuildAndAdd()
        {
            // Also throws through LayoutOrThrow when no layout was given.
            return this.AddToDb<FrackingWellProto>(new FrackingWellProto(this.ProtoId, this.Strings, this.m_resourceDescription, this.ValueOrThrow<VirtualResourceProductProto>(this.m_minedProduct, "Mined product has to be set."), this.m_notifyWhenBelow, this.LayoutOrThrow, Costs, base.Electricity, base.BuffersMultiplier, base.AnimationParams.ToImmutableArray(), base.CreateMachineGfx()));
        }
    }
}
