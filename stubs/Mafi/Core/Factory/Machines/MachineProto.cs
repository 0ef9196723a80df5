// Stand-in for the game's prototypes (not the game's code): a proto holds what it was given.
using System;
using Mafi.Collections;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Entities;
using Mafi.Core.Entities.Animations;
using Mafi.Core.Factory.Recipes;
using Mafi.Core.Ports.Io;
using Mafi.Core.Prototypes;
using Mafi.Core.Entities.Static;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Prototypes;

namespace Mafi.Core.Factory.Machines
{
    /// <summary>A prototype of a machine that runs recipes.</summary>
    public class MachineProto : StaticEntityProto
    {
        public new readonly struct ID : IEquatable<ID>
        {
            public readonly string Value;

            public ID(string value) { Value = value; }

            public bool Equals(ID other) => Value == other.Value;
            public override bool Equals(object obj) => obj is ID other && Equals(other);
            public override int GetHashCode() => Value?.GetHashCode() ?? 0;
            public static bool operator ==(ID a, ID b) => a.Equals(b);
            public static bool operator !=(ID a, ID b) => !a.Equals(b);
            public override string ToString() => Value;
            public static implicit operator Proto.ID(ID id) => new Proto.ID(id.Value);
            public static implicit operator EntityProto.ID(ID id) => new EntityProto.ID(id.Value);
            public static implicit operator StaticEntityProto.ID(ID id) => new StaticEntityProto.ID(id.Value);
        }

        public new ID Id => new ID(base.Id.Value);

        public readonly EntityCosts Costs;
        public readonly Electricity ElectricityConsumed;
        public readonly Computing ComputingConsumed;

        /// <summary>The recipes the machine runs; a recipe adds itself when it is built.</summary>
        public Lyst<RecipeProto> Recipes { get; } = new Lyst<RecipeProto>();
        public ImmutableArray<IoPortTemplate> InputPorts { get; private set; }
        public ImmutableArray<IoPortTemplate> OutputPorts { get; private set; }
        public bool UseAllRecipesAtStartOrAfterUnlock { get; set; }
        public bool IsBoostable { get; set; } = true;
        public bool DisableLogisticsByDefault { get; set; }
        public ImmutableArray<AnimationParams> AnimationParams { get; set; } = ImmutableArray<AnimationParams>.Empty;

        public MachineProto(ID id, Str strings, EntityLayout layout, Gfx graphics, EntityCosts costs = null,
            Electricity electricityConsumed = default, Computing computingConsumed = default)
            : base(id, strings, layout, graphics)
        {
            Costs = costs;
            ElectricityConsumed = electricityConsumed;
            ComputingConsumed = computingConsumed;
            InputPorts = layout == null ? ImmutableArray<IoPortTemplate>.Empty : layout.Ports.Filter(p => p.Type == IoPortType.Input);
            OutputPorts = layout == null ? ImmutableArray<IoPortTemplate>.Empty : layout.Ports.Filter(p => p.Type == IoPortType.Output);
        }

        public readonly int BuffersMultiplier = 1;

        /// <summary>
        /// Takes emissionParams, boostCost and tags but keeps none of them. A machine's boost cost
        /// comes from the fixed Machine.BOOST_COST instead.
        /// </summary>
        public MachineProto(ID id, Str strings, EntityLayout layout, EntityCosts costs, Electricity electricityConsumed, Computing computingConsumed,
            int buffersMultiplier, bool useAllRecipesAtStartOrAfterUnlock, ImmutableArray<AnimationParams> animationParams, Gfx graphics,
            object emissionParams, bool disableLogisticsByDefault, bool isBoostable, Upoints boostCost, System.Collections.Generic.IEnumerable<Tag> tags = null)
            : this(id, strings, layout, graphics, costs, electricityConsumed, computingConsumed)
        {
            BuffersMultiplier = buffersMultiplier;
            UseAllRecipesAtStartOrAfterUnlock = useAllRecipesAtStartOrAfterUnlock;
            AnimationParams = animationParams;
            DisableLogisticsByDefault = disableLogisticsByDefault;
            IsBoostable = isBoostable;
        }

        public override System.Type EntityType => typeof(Machine);

        public void AddRecipe(RecipeProto recipe) => Recipes.Add(recipe);

        public new class Gfx : LayoutEntityProto.Gfx
        {
            public readonly ImmutableArray<ParticlesParams> ParticlesParams;
            public readonly ImmutableArray<EmissionParams> EmissionParams;
            public readonly string MachineSoundPrefabPath;

            public Gfx(string prefabPath, ImmutableArray<ToolbarEntryData> categories, RelTile3f prefabOffset = default, Option<string> customIconPath = default,
                ImmutableArray<ParticlesParams>? particlesParams = null, ImmutableArray<EmissionParams>? emissionParams = null, string machineSoundPrefabPath = null)
                : base(prefabPath, prefabOffset, customIconPath, null, false, null, categories, false, false, null, null,
                    ImmutableArray<string>.Empty, null, int.MaxValue, false, false, null, false)
            {
                ParticlesParams = particlesParams ?? ImmutableArray<ParticlesParams>.Empty;
                EmissionParams = emissionParams ?? ImmutableArray<EmissionParams>.Empty;
                MachineSoundPrefabPath = machineSoundPrefabPath;
            }
        }

        public void SetNextTier(MachineProto nextTier) => SetNextTierIndirect(nextTier);
    }
}
