// Stand-in for the game's layout parser (not the game's code). A layout is rows of three-character
// cells: "   " is empty, "[n]" or "(n)" a tile of height n, a custom token a tile of its spec, and a
// port is its name, its shape character and an arrow, in any order ("A~>", ">@X", "C^@"). A port whose arrow
// points at a tile is an input, else an output.
using System;
using System.Collections.Generic;
using System.Linq;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Ports.Io;
using Mafi.Core.Prototypes;

namespace Mafi.Core.Entities.Static.Layout
{
    /// <summary>
    /// Rows are read from the bottom up, so the last line is y = 0. Ports are parsed only after all
    /// tiles, because an arrow that points at a tile makes the port an input. For example, "(3)"
    /// gives a tile with heights 0 to 3. The layout always gets no terrain vertices and a zero
    /// origin.
    /// </summary>
    public class EntityLayoutParser : IEntityLayoutParser
    {
        private const string ARROWS = "><^v";
        private readonly ProtosDb m_protosDb;

        public EntityLayoutParser(ProtosDb protosDb)
        {
            m_protosDb = protosDb;
        }

        public EntityLayout ParseLayoutOrThrow(params string[] lines) => ParseLayoutOrThrow(EntityLayoutParams.Default, lines);

        public EntityLayout ParseLayoutOrThrow(EntityLayoutParams layoutParams, params string[] lines)
        {
            if (lines.Length == 0 || lines.Any(l => l.Length != lines[0].Length) || lines[0].Length % 3 != 0)
                throw new ArgumentException($"Layout lines must be non-empty, of one length and of whole cells: {string.Join(" / ", lines)}");
            var tiles = new Dictionary<(int, int), LayoutTile>();
            var portCells = new List<(int X, int Y, string Cell)>();
            for (int row = 0; row < lines.Length; row++)
            {
                int y = lines.Length - 1 - row;
                for (int x = 0; x < lines[row].Length / 3; x++)
                {
                    string cell = lines[row].Substring(3 * x, 3);
                    if (cell == "   ")
                        continue;
                    CustomLayoutToken custom = layoutParams.CustomTokens.FirstOrDefault(t => t.Matches(cell, out _));
                    if (custom != null)
                    {
                        custom.Matches(cell, out int h);
                        LayoutTokenSpec spec = custom.SpecFn(layoutParams, h);
                        tiles[(x, y)] = new LayoutTile(new Vector2i(x, y), spec.HeightFrom, spec.HeightToExcl, spec.Constraint);
                    }
                    else if ((cell[0] == '[' && cell[2] == ']' || cell[0] == '(' && cell[2] == ')') && char.IsLetterOrDigit(cell[1]))
                        tiles[(x, y)] = new LayoutTile(new Vector2i(x, y), 0, char.IsDigit(cell[1]) ? cell[1] - '0' : cell[1] - 'A' + 10, LayoutTileConstraint.None);
                    else if (cell.Any(c => ARROWS.IndexOf(c) >= 0))
                        portCells.Add((x, y, cell));
                    else
                        throw new ArgumentException($"Unknown layout token '{cell}' at column {x}, row {row}.");
                }
            }
            var ports = portCells.Select(p => parsePort(p.X, p.Y, p.Cell, tiles, layoutParams)).ToImmutableArray();
            return new EntityLayout(string.Join("\n", lines), tiles.Values.ToImmutableArray(), ImmutableArray<RelTile3i>.Empty,
                ports, layoutParams, 0, new RelTile3i(0, 0, 0));
        }

        private IoPortTemplate parsePort(int x, int y, string cell, Dictionary<(int, int), LayoutTile> tiles, EntityLayoutParams layoutParams)
        {
            char arrow = cell.First(c => ARROWS.IndexOf(c) >= 0);
            char name = cell.FirstOrDefault(c => char.IsUpper(c) || char.IsDigit(c));
            char shapeChar = cell.FirstOrDefault(c => c != arrow && c != name);
            if (name == default)
                throw new ArgumentException($"Port '{cell}' has no name.");
            IoPortShapeProto shape = m_protosDb.All<IoPortShapeProto>().FirstOrDefault(s => s.LayoutChar == shapeChar)
                                     ?? throw new ArgumentException($"Port '{cell}' has an unknown shape '{shapeChar}'.");
            (int dx, int dy, Direction90 dir) = arrow switch
            {
                '>' => (1, 0, Direction90.PlusX),
                '<' => (-1, 0, Direction90.MinusX),
                '^' => (0, 1, Direction90.PlusY),
                _ => (0, -1, Direction90.MinusY),
            };
            bool isInput = tiles.ContainsKey((x + dx, y + dy));
            // A port's height is the value that ExtraCustomTokens gives for the port's name
            // character, and 0 when no entry matches.
            int height = layoutParams.ExtraCustomTokens.Where(kv => kv.Key == name).Select(kv => kv.Value).FirstOrDefault();
            var spec = new PortSpec(name, isInput ? IoPortType.Input : IoPortType.Output, shape, layoutParams.PortsCanOnlyConnectToTransports);
            return new IoPortTemplate(spec, new RelTile3i(x, y, height), isInput ? dir.Inverse : dir);
        }
    }
}
