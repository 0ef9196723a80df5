// Stand-in for the game's machine entity (not the game's code): its prototype's needs, a speed, the
// recipes assigned to it with a buffer for each of their products, a boost and its copyable
// settings. It runs its first assigned recipe, at its speed factor, when it holds the inputs;
// outputs that a virtual buffer provider serves go to that provider's buffer. The getters stay out
// of line so that patches of them take effect.
using System.Linq;
using System.Runtime.CompilerServices;
using Mafi.Collections;
using Mafi.Core.Entities;
using Mafi.Core.Prototypes;
using Mafi.Core.Entities.Static;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Factory.ComputingPower;
using Mafi.Core.Factory.Recipes;
using Mafi.Core.Maintenance;
using Mafi.Core.Population;
using Mafi.Core.Products;
using Mafi.Localization;

namespace Mafi.Core.Factory.Machines
{
    public class Machine : LayoutEntity, IComputingConsumingEntity, IMaintainedEntity, IEntityWithWorkers, IEntityWithCloneableConfig, IRecipeExecutorForUi, IEntityWithSimUpdate
    {
        public enum State
        {
            None,
            Idle,
            Working,
            Paused,
            Broken,
            NoRecipe,
            WaitingForInput,
            OutputFull,
            NoWorkers,
            NoPower,
            NoComputing,
            InvalidPlacement,
        }

        public static readonly Upoints BOOST_COST = 1.Upoints();

        private readonly Dict<ProductProto, ProductBuffer> m_inputBuffers = new Dict<ProductProto, ProductBuffer>();
        private readonly Dict<ProductProto, ProductBuffer> m_outputBuffers = new Dict<ProductProto, ProductBuffer>();

        public new MachineProto Prototype => (MachineProto)base.Prototype;
        public Lyst<RecipeProto> RecipesAssigned { get; } = new Lyst<RecipeProto>();
        /// <summary>
        /// In this stub the state is only NoRecipe or Idle, even while SimUpdate is advancing a
        /// recipe. Unlike the game, whose state follows what the machine is doing, it never reports
        /// Working, WaitingForInput, OutputFull or the other states.
        /// </summary>
        public State CurrentState => RecipesAssigned.IsEmpty ? State.NoRecipe : State.Idle;
        /// <summary>
        /// Fixed at zero in this stub, whatever the machine runs.
        /// </summary>
        public Percent Utilization => Percent.Zero;
        public bool IsBoostRequested { get; private set; }
        public Upoints? BoostCost => Prototype.IsBoostable ? BOOST_COST : (Upoints?)null;
        public Percent VirtualOutputMultiplier => Percent.Hundred;

        public Machine(EntityId id, MachineProto prototype, TileTransform transform, EntityContext context)
            : base(id, prototype, transform, context)
        {
            if (prototype.UseAllRecipesAtStartOrAfterUnlock)
                foreach (RecipeProto recipe in prototype.Recipes)
                    assign(recipe);
        }

        public Machine(EntityId id, MachineProto prototype, TileTransform transform, EntityContext context, VirtualBuffersMap virtualBuffersMap,
            UnlockedProtosDb unlockedProtosDb, Mafi.Core.Vehicles.IVehicleBuffersRegistry vehicleBuffersRegistry,
            Mafi.Core.Maintenance.IEntityMaintenanceProvidersFactory maintenanceProvidersFactory,
            Mafi.Core.Entities.Animations.IAnimationStateFactory animationStateFactory)
            : this(id, prototype, transform, context)
        {
            m_virtualBuffersMap = virtualBuffersMap;
            // Trucks bring the inputs.
            foreach (ProductBuffer buffer in m_inputBuffers.Values)
                vehicleBuffersRegistry?.TryRegisterInputBuffer(this, buffer);
        }

        private readonly VirtualBuffersMap m_virtualBuffersMap;
        /// <summary>Progress on the recipe under way, a step at the machine's speed adding its SpeedFactor; zero when none is.</summary>
        private Percent m_recipeProgress;

        /// <summary>Runs the first assigned recipe: its inputs are taken when it starts, its outputs given when it ends.</summary>
        public void SimUpdate()
        {
            if (!IsEnabled || RecipesAssigned.IsEmpty)
                return;
            RecipeProto recipe = RecipesAssigned.First();
            if (m_recipeProgress.IsZero)
            {
                if (recipe.AllInputs.Any(i => GetInputQuantityFor(i.Product) < i.Quantity))
                    return;
                foreach (RecipeInput input in recipe.AllInputs)
                    m_inputBuffers[input.Product].RemoveExactly(input.Quantity);
            }
            m_recipeProgress += SpeedFactor;
            if (m_recipeProgress < Percent.Hundred * recipe.Duration.Ticks)
                return;
            m_recipeProgress = Percent.Zero;
            foreach (RecipeOutput output in recipe.AllOutputs)
            {
                if (m_virtualBuffersMap != null && m_virtualBuffersMap.Providers.TryGetValue(output.Product, out IVirtualBufferProvider provider))
                    provider.GetBuffer(output.Product, Option.Some<IEntity>(this)).Value.StoreAsMuchAs(output.Quantity);
                else
                    m_outputBuffers[output.Product].StoreAsMuchAs(output.Quantity);
            }
        }

        /// <summary>Whether the machine's virtual outputs go to limited buffers (a queue of ships, say).</summary>
        protected virtual bool UsesVirtualLimitedBuffers => false;

        public Percent SpeedFactor
        {
            // Fixed at 100% in this stub, so each SimUpdate adds 100% to the progress. A recipe of
            // 20 ticks finishes on the 20th call, when the progress reaches 2000%.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => Percent.Hundred;
        }

        public Electricity PowerRequired
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => Prototype.ElectricityConsumed;
        }

        Computing IComputingConsumingEntity.ComputingRequired
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => Prototype.ComputingConsumed;
        }

        MaintenanceCosts IMaintainedEntity.MaintenanceCosts
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => Prototype.Costs.Maintenance;
        }

        int IEntityWithWorkers.WorkersNeeded
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => Prototype.Costs.Workers;
        }

        bool IEntityWithWorkers.HasWorkersCached { get; set; }

        /// <summary>
        /// Always false in this stub, whether or not the machine has work.
        /// </summary>
        bool IMaintainedEntity.IsIdleForMaintenance => false;

        /// <summary>Assigns the recipe if it is not assigned, else removes it.</summary>
        public bool ToggleRecipe(RecipeProto recipe)
        {
            if (!Prototype.Recipes.Contains(recipe))
                return false;
            if (!RecipesAssigned.Remove(recipe))
                assign(recipe);
            return true;
        }

        public void ReorderRecipe(int oldIndex, int newIndex)
        {
            RecipeProto recipe = RecipesAssigned[oldIndex];
            RecipesAssigned.RemoveAt(oldIndex);
            RecipesAssigned.Insert(newIndex, recipe);
        }

        public void SetBoosted(bool isBoosted) => IsBoostRequested = isBoosted && BoostCost.HasValue;

        /// <summary>Stores products in the input buffer of that product; returns what did not fit.</summary>
        public Quantity StoreInput(ProductQuantity pq)
            => m_inputBuffers.TryGetValue(pq.Product, out ProductBuffer buffer) ? buffer.StoreAsMuchAs(pq.Quantity) : pq.Quantity;

        /// <summary>The products in buffers that no assigned recipe uses.</summary>
        public void GetUnusedBuffersToClear(Lyst<ProductQuantity> products)
        {
            foreach (ProductBuffer buffer in m_inputBuffers.Values.Concat(m_outputBuffers.Values))
                if (buffer.IsNotEmpty && !RecipesAssigned.Any(r => r.AllInputs.Any(i => i.Product == buffer.Product) || r.AllOutputs.Any(o => o.Product == buffer.Product)))
                    products.Add(new ProductQuantity(buffer.Product, buffer.Quantity));
        }

        public void ClearUnusedBuffers()
        {
            var unused = new Lyst<ProductQuantity>();
            GetUnusedBuffersToClear(unused);
            foreach (ProductQuantity pq in unused)
                (m_inputBuffers.TryGetValue(pq.Product, out ProductBuffer b) ? b : m_outputBuffers[pq.Product]).RemoveExactly(pq.Quantity);
        }

        public void GetAllMissingInputs(Set<ProductProto> missing)
        {
            missing.Clear();
            foreach (RecipeInput input in RecipesAssigned.SelectMany(r => r.AllInputs))
                if (GetInputQuantityFor(input.Product) < input.Quantity)
                    missing.Add(input.Product);
        }

        public LocStrFormatted GetSlowDownMessageForUi() => LocStrFormatted.Empty;

        /// <summary>
        /// Always zero in this stub, even while m_recipeProgress is above zero.
        /// </summary>
        public Percent ProgressOnRecipe(IRecipeForUi recipe) => Percent.Zero;
        public Duration GetTargetDurationFor(IRecipeForUi recipe) => recipe.Duration;
        public ExecutorDurationInfoUi GetDurationInfo() => new ExecutorDurationInfoUi(Percent.Hundred, IsBoostRequested);
        public Quantity GetInputQuantityFor(ProductProto product) => m_inputBuffers.TryGetValue(product, out ProductBuffer b) ? b.Quantity : Quantity.Zero;
        public Quantity GetInputCapacityFor(ProductProto product) => m_inputBuffers.TryGetValue(product, out ProductBuffer b) ? b.Capacity : Quantity.Zero;
        public Quantity GetOutputQuantityFor(ProductProto product) => m_outputBuffers.TryGetValue(product, out ProductBuffer b) ? b.Quantity : Quantity.Zero;
        public Quantity GetOutputCapacityFor(ProductProto product) => m_outputBuffers.TryGetValue(product, out ProductBuffer b) ? b.Capacity : Quantity.Zero;

        private void assign(RecipeProto recipe)
        {
            RecipesAssigned.Add(recipe);
            foreach (RecipeInput input in recipe.AllInputs)
                if (!m_inputBuffers.ContainsKey(input.Product))
                    m_inputBuffers.Add(input.Product, new ProductBuffer(input.Quantity * 2, input.Product));
            foreach (RecipeOutput output in recipe.AllOutputs)
                if (!m_outputBuffers.ContainsKey(output.Product))
                    m_outputBuffers.Add(output.Product, new ProductBuffer(output.Quantity * 2, output.Product));
        }

        /// <summary>
        /// Empty in this stub, and so is ApplyConfig below. No settings are saved or applied, so
        /// copying a machine's configuration changes nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddToConfig(EntityConfigData data) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ApplyConfig(EntityConfigData data) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnDestroy() { }
    }
}
