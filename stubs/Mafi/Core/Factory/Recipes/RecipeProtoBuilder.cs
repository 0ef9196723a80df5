// Stand-in for the game's recipe builder (not the game's code): collects the products with their
// ports, then creates the recipe, adds it to the protos db and to its machine. Port names are
// looked up in the machine's layout: "*" is every port of the kind, "VIRTUAL" none.
using System;
using System.Linq;
using Mafi.Collections;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Factory.Machines;
using Mafi.Core.Ports.Io;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;

namespace Mafi.Core.Factory.Recipes
{
    public class RecipeProtoBuilder
    {
        public readonly ProtosDb ProtosDb;

        public RecipeProtoBuilder(ProtosDb protosDb)
        {
            ProtosDb = protosDb;
        }

        public State Start(string name, RecipeProto.ID recipeId, MachineProto machine) => new State(this, name, recipeId, machine);

        public class State
        {
            private readonly RecipeProtoBuilder m_builder;
            private readonly string m_name;
            private readonly RecipeProto.ID m_id;
            private readonly MachineProto m_machine;
            private readonly Lyst<RecipeInput> m_inputs = new Lyst<RecipeInput>();
            private readonly Lyst<RecipeOutput> m_outputs = new Lyst<RecipeOutput>();
            private Duration m_duration;
            private Percent m_powerMultiplier = Percent.Hundred;
            private DestroyReason m_destroyReason = DestroyReason.General;
            private Percent? m_minUtilization;

            public State(RecipeProtoBuilder builder, string name, RecipeProto.ID id, MachineProto machine)
            {
                m_builder = builder;
                m_name = name;
                m_id = id;
                m_machine = machine;
            }

            public State AddInput(int quantity, ProductProto.ID productId, string ports = "*", bool hideInUi = false)
            {
                m_inputs.Add(new RecipeInput(findPorts(ports, m_machine.InputPorts), product(productId), new Quantity(quantity), hideInUi));
                return this;
            }

            public State AddOutput(int quantity, ProductProto.ID productId, string ports = "*", bool isByProduct = false, bool hideInUi = false)
            {
                m_outputs.Add(new RecipeOutput(findPorts(ports, m_machine.OutputPorts), product(productId), new Quantity(quantity), false, hideInUi));
                return this;
            }

            public State AddOutput(string ports, ProductProto.ID productId, Quantity quantity, bool outputAtStart = false, bool hideInUi = false)
            {
                m_outputs.Add(new RecipeOutput(findPorts(ports, m_machine.OutputPorts), product(productId), quantity, outputAtStart, hideInUi));
                return this;
            }

            public State SetDuration(Duration duration)
            {
                m_duration = duration;
                return this;
            }

            public State SetDurationSeconds(int seconds) => SetDuration(new Duration(seconds * 10));

            public State SetPowerMultiplier(Percent multiplier)
            {
                m_powerMultiplier = multiplier;
                return this;
            }

            public State SetProductsDestroyReason(DestroyReason reason)
            {
                m_destroyReason = reason;
                return this;
            }

            public State EnablePartialExecution(Percent minUtilization)
            {
                m_minUtilization = minUtilization;
                return this;
            }

            public RecipeProto BuildAndAdd()
            {
                if (m_duration.Ticks <= 0)
                    throw new InvalidOperationException($"Recipe '{m_id}' has no duration.");
                var recipe = new RecipeProto(m_id, Proto.CreateStr(m_id, m_name), m_duration, m_inputs.ToImmutableArray(),
                    m_outputs.ToImmutableArray(), m_powerMultiplier, m_destroyReason, m_minUtilization);
                m_builder.ProtosDb.Add(recipe);
                m_machine.AddRecipe(recipe);
                return recipe;
            }

            private ProductProto product(ProductProto.ID id) => m_builder.ProtosDb.GetOrThrow<ProductProto>(id);

            private ImmutableArray<IoPortTemplate> findPorts(string names, ImmutableArray<IoPortTemplate> ports)
            {
                if (names == "VIRTUAL")
                    return ImmutableArray<IoPortTemplate>.Empty;
                if (names == "*")
                    return ports;
                return names.Select(name => ports.FirstOrDefault(p => p.Name == name) is var port && port.Shape != null
                    ? port
                    : throw new InvalidOperationException($"Recipe '{m_id}': machine '{m_machine.Id}' has no port '{name}' of that kind.")).ToImmutableArray();
            }
        }
    }
}
