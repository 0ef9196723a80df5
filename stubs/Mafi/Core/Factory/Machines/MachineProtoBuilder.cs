// Stand-in for the game's machine builder (not the game's code): collects what it is given, then
// creates the machine proto and adds it to the protos db.
using System;
using System.Linq;
using Mafi.Collections;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Entities;
using Mafi.Core.Entities.Animations;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Mods;
using Mafi.Core.Products;
using Mafi.Localization;
using Mafi.Core.Prototypes;

namespace Mafi.Core.Factory.Machines
{
    public class MachineProtoBuilder
    {
        public readonly ProtoRegistrator Registrator;
        public ProtosDb ProtosDb => Registrator.PrototypesDb;

        public MachineProtoBuilder(ProtoRegistrator registrator)
        {
            Registrator = registrator;
        }

        public State Start(string name, MachineProto.ID protoId, string translationComment = null)
            => new State(this, protoId, name, translationComment);

        /// <summary>What every machine builder state collects; BuildAndAdd creates the machine.</summary>
        public abstract class MachineProtoBuilderStateBase
        {
            public readonly MachineProtoBuilder Builder;
            public readonly MachineProto.ID ProtoId;
            protected string Name;
            protected string DescriptionText = "";
            protected EntityCostsTpl CostsTpl;
            protected Electricity Electricity { get; set; }
            protected Computing Computing { get; set; }
            protected Percent BuffersMultiplier { get; set; } = Percent.Hundred;
            protected Lyst<AnimationParams> AnimationParams { get; set; } = new Lyst<AnimationParams>();
            protected Option<EntityLayout> Layout;
            protected string PrefabPath = "";
            protected Option<string> CustomIconPath;
            protected ImmutableArray<Proto.ID> Categories = ImmutableArray<Proto.ID>.Empty;
            protected bool AllRecipesAtStart;
            protected bool BoostDisabled;
            protected bool LogisticsDisabled;

            protected MachineProtoBuilderStateBase(MachineProtoBuilder builder, MachineProto.ID protoId, string name, string translationComment)
            {
                Builder = builder;
                ProtoId = protoId;
                Name = name;
            }

            public Proto.Str Strings => Proto.CreateStr(ProtoId, Name, DescriptionText);
            public EntityCosts Costs => CostsTpl?.MapToEntityCosts(Builder.Registrator) ?? EntityCosts.None;
            protected EntityLayout LayoutOrThrow => Layout.ValueOrNull ?? throw new InvalidOperationException($"Layout of machine '{ProtoId}' was not set.");

            protected T ValueOrThrow<T>(Option<T> value, string error) where T : class
                => value.ValueOrNull ?? throw new InvalidOperationException($"Machine '{ProtoId}': {error}");

            protected T AddToDb<T>(T proto) where T : Proto => Builder.ProtosDb.Add(proto);

            protected string MachineSound;
            protected Lyst<EmissionParams> Emissions = new Lyst<EmissionParams>();

            protected MachineProto.Gfx CreateMachineGfx()
                => new MachineProto.Gfx(PrefabPath, Builder.Registrator.GetCategoriesProtos(Categories.ToArray()), default, CustomIconPath,
                    null, Emissions.ToImmutableArray(), MachineSound);

            public MachineProto BuildAndAdd()
            {
                var proto = new MachineProto(ProtoId, Strings, LayoutOrThrow, CreateMachineGfx(), Costs, Electricity, Computing)
                {
                    UseAllRecipesAtStartOrAfterUnlock = AllRecipesAtStart,
                    IsBoostable = !BoostDisabled,
                    DisableLogisticsByDefault = LogisticsDisabled,
                    AnimationParams = AnimationParams.ToImmutableArray(),
                };
                return AddToDb(proto);
            }
        }

        public abstract class StateBase<TState> : MachineProtoBuilderStateBase where TState : StateBase<TState>
        {
            protected StateBase(MachineProtoBuilder builder, MachineProto.ID protoId, string name, string translationComment)
                : base(builder, protoId, name, translationComment) { }

            private TState self => (TState)this;

            public TState Description(string description, string translationComment = null)
            {
                DescriptionText = description;
                return self;
            }

            public TState Description(LocStr description)
            {
                DescriptionText = description.TranslatedString;
                return self;
            }

            public TState SetCost(EntityCostsTpl costs)
            {
                CostsTpl = costs;
                return self;
            }

            public TState SetElectricityConsumption(Electricity electricity)
            {
                Electricity = electricity;
                return self;
            }

            public TState SetCategories(params Proto.ID[] categories)
            {
                Categories = ImmutableArray.Create(categories);
                return self;
            }

            public TState AddCategoriesNotUnlockedByThis(params Proto.ID[] categories) => self;

            public TState SetLayout(params string[] lines)
            {
                Layout = Builder.Registrator.LayoutParser.ParseLayoutOrThrow(lines);
                return self;
            }

            public TState SetLayout(EntityLayoutParams layoutParams, params string[] lines)
            {
                Layout = Builder.Registrator.LayoutParser.ParseLayoutOrThrow(layoutParams, lines);
                return self;
            }

            public TState SetPrefabPath(string prefabPath)
            {
                PrefabPath = prefabPath;
                return self;
            }

            public TState SetCustomIconPath(string iconPath)
            {
                CustomIconPath = iconPath;
                return self;
            }

            public TState SetAnimationParams(params AnimationParams[] animationParams)
            {
                AnimationParams = new Lyst<AnimationParams>(animationParams);
                return self;
            }

            /// <summary>Takes the animations of an already registered machine.</summary>
            public TState SetProtoToCopyAnimationsFrom(MachineProto.ID machineId)
            {
                AnimationParams = new Lyst<AnimationParams>(Builder.ProtosDb.GetOrThrow<MachineProto>(machineId).AnimationParams);
                return self;
            }

            public TState UseAllRecipesAtStartOrAfterUnlock()
            {
                AllRecipesAtStart = true;
                return self;
            }

            public TState DisableBoost()
            {
                BoostDisabled = true;
                return self;
            }

            public TState DisableLogisticsByDefault()
            {
                LogisticsDisabled = true;
                return self;
            }

            public TState ShowVirtualResourcesOnCreation(VirtualResourceProductProto product) => self;

            public TState SetMachineSound(string soundPrefabPath)
            {
                MachineSound = soundPrefabPath;
                return self;
            }

            public TState SetEmissionWhenWorking(int intensity) => self;

            public TState AddEmissionParams(EmissionParams emissionParams)
            {
                Emissions.Add(emissionParams);
                return self;
            }

            public TState SetLodActivationConfig(LodActivationConfig config) => self;

            public TState EnableSemiInstancedRendering() => self;

            public TState EnableInstancedRendering() => self;
        }

        public class State : StateBase<State>
        {
            public State(MachineProtoBuilder builder, MachineProto.ID protoId, string name, string translationComment)
                : base(builder, protoId, name, translationComment) { }
        }
    }
}
