// Stand-in for the game's unlocking tree (not the game's code): protos that a research node unlocks.
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Prototypes;

namespace Mafi.Core.UnlockingTree
{
    public class ProtoUnlock : IUnlockNodeUnit
    {
        public readonly ImmutableArray<IProto> UnlockedProtos;

        public ProtoUnlock(ImmutableArray<IProto> unlockedProtos) { UnlockedProtos = unlockedProtos; }

        public override string ToString() => $"unlock {UnlockedProtos}";
    }
}
