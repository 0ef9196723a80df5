// Stand-in for the game's research tree (not the game's code): a node of a running game's tree,
// linked to the nodes around it.
using Mafi.Collections;

namespace Mafi.Core.Research
{
    public class ResearchNode
    {
        public readonly ResearchNodeProto Proto;
        public readonly Lyst<ResearchNode> Parents = new Lyst<ResearchNode>();
        public readonly Lyst<ResearchNode> Children = new Lyst<ResearchNode>();

        /// <summary>Whether the node's parents are researched, so that it can be researched itself.</summary>
        public bool IsAvailable { get; set; } = true;

        public Vector2i GridPosition => Proto.GridPosition;

        public Mafi.Collections.ImmutableCollections.ImmutableArray<Mafi.Core.UnlockingTree.IUnlockNodeUnit> Units => Proto.Units;

        public ResearchNode(ResearchNodeProto proto) { Proto = proto; }

        public bool IsNotAvailable() => !IsAvailable;

        public override string ToString() => Proto.Id.Value;
    }
}
