/*
 * Prototype for the cargo ship drydock: it maps the building to the CargoShipDrydock entity type
 * and passes MachineProto a fixed set of settings.
 */
using System;
using System.Collections.Generic;
using Mafi;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core;
using Mafi.Core.Entities.Animations;
using Mafi.Core.Entities.Static;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Factory.Machines;
using Mafi.Core.Prototypes;
using Mafi.Core.Products;

namespace COIExtended.Core.Machines.CargoShipDrydock
{
    public class CargoShipDrydockProto : MachineProto
    {
        public override Type EntityType => typeof(CargoShipDrydock);

        /// <summary>
        /// Only the id, strings, layout, electricity use, costs, graphics and tags vary per
        /// instance; every other base argument is fixed here, including zero computing and an empty
        /// animation list.
        /// </summary>
        public CargoShipDrydockProto(
            ID id,
            Proto.Str strings,
            EntityLayout layout,
            Electricity electricityConsumed,
            EntityCosts costs,
            Gfx graphics,
            IEnumerable<Tag> tags = null)
            : base(
                id,
                strings,
                layout,
                costs,
                electricityConsumed,
                Computing.Zero,
                10,
                true,
                ImmutableArray<AnimationParams>.Empty,
                graphics,
                null,
                false,
                true,
                2.Upoints(),
                tags)
        {
        }
    }
}
