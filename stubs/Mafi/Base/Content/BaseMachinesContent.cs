// Stand-in for the base game's content (not the game's code): one machine proto for each base
// machine id. Each has a plain block layout with input ports on its left and output ports on its
// right, named as the mods' recipes name them (A and B in, X, Y and Z out, unless listed below).
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Factory.Machines;
using Mafi.Core.Mods;
using Mafi.Core.Prototypes;

namespace Mafi.Base.Content
{
    public class BaseMachinesContent : IModData
    {
        private static readonly Dictionary<string, (string Inputs, string Outputs)> s_ports = new Dictionary<string, (string, string)>
        {
            ["AssemblyRoboticT2"] = ("ABC", "XYZ"),
            ["ChemicalPlant2"] = ("ABCEF", "VWXYZ"),
            ["IncinerationPlant"] = ("ABCD", "XYZ"),
            ["MicrochipMachineT2"] = ("ABCF", "XYZ"),
            ["NuclearFuelReprocessingPlant"] = ("ABE", "JXYZ"),
            ["ThermalDesalinator"] = ("AB", "WXYZ"),
            ["UraniumEnrichmentPlant"] = ("ABD", "WXYZ"),
            ["WaterTreatmentPlant"] = ("ABCE", "XYZ"),
        };

        public void RegisterData(ProtoRegistrator registrator)
        {
            foreach (FieldInfo field in typeof(Ids.Machines).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                var id = (MachineProto.ID)field.GetValue(null);
                (string inputs, string outputs) = s_ports.TryGetValue(field.Name, out var ports) ? ports : ("AB", "XYZ");
                int rows = System.Math.Max(inputs.Length, outputs.Length);
                string[] lines = Enumerable.Range(0, rows).Select(i =>
                    (i < inputs.Length ? $"{inputs[i]}#>" : "   ") + "[3][3][3]" + (i < outputs.Length ? $">#{outputs[i]}" : "   ")).ToArray();
                EntityLayout layout = registrator.LayoutParser.ParseLayoutOrThrow(lines);
                registrator.PrototypesDb.Add(new MachineProto(id, Proto.CreateStr(id, field.Name), layout,
                    new MachineProto.Gfx($"Assets/Base/Machines/{field.Name}.prefab", ImmutableArray<ToolbarEntryData>.Empty)));
            }
        }
    }
}
