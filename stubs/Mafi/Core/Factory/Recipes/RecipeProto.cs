// Stand-in for the game's prototypes (not the game's code): a proto holds what it was given.
using System;
using System.Linq;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;

namespace Mafi.Core.Factory.Recipes
{
    /// <summary>A prototype of a recipe.</summary>
    public class RecipeProto : Proto, IRecipeForUi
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
        }

        public new ID Id => new ID(base.Id.Value);

        public Duration Duration { get; private set; }
        public ImmutableArray<RecipeInput> AllInputs { get; private set; }
        public ImmutableArray<RecipeOutput> AllOutputs { get; private set; }
        public ImmutableArray<RecipeInput> AllUserVisibleInputs { get; private set; }
        public ImmutableArray<RecipeOutput> AllUserVisibleOutputs { get; private set; }
        public ImmutableArray<RecipeOutput> OutputsAtStart { get; private set; }
        public ImmutableArray<RecipeOutput> OutputsAtEnd { get; private set; }
        public int QuantitiesGcd { get; private set; }
        public Percent PowerMultiplier { get; }
        public DestroyReason ProductsDestroyReason { get; }
        public Percent MinUtilization { get; }

        public RecipeProto(ID id, Str strings, Duration duration, ImmutableArray<RecipeInput> inputs, ImmutableArray<RecipeOutput> outputs,
            Percent powerMultiplier, DestroyReason productsDestroyReason = DestroyReason.General, Percent? minUtilization = null)
            : base(id, strings)
        {
            Duration = duration;
            AllInputs = inputs;
            AllOutputs = outputs;
            AllUserVisibleInputs = inputs.Filter(x => !x.HideInUi);
            AllUserVisibleOutputs = outputs.Filter(x => !x.HideInUi);
            OutputsAtStart = outputs.Filter(x => x.TriggerAtStart);
            OutputsAtEnd = outputs.Filter(x => !x.TriggerAtStart);
            QuantitiesGcd = MafiMath.Gcd(inputs.Select(x => x.Quantity.Value).Concat(outputs.Select(x => x.Quantity.Value)).DefaultIfEmpty(1));
            PowerMultiplier = powerMultiplier;
            ProductsDestroyReason = productsDestroyReason;
            MinUtilization = minUtilization ?? Percent.Hundred;
        }

        public override string ToString()
            => $"{Id}: {string.Join(" + ", AllInputs)} -> {string.Join(" + ", AllOutputs)} in {Duration.Ticks / 10.0:0.#} s";
    }
}
