// Stand-in for the game's prototype database (not the game's code).
using System;
using System.Collections.Generic;
using System.Linq;
using Mafi.Serialization;

namespace Mafi.Core.Prototypes
{
    [GenerateSerializer]
    public class UnlockedProtosDb
    {
        private readonly HashSet<Proto.ID> m_unlocked = new HashSet<Proto.ID>();

        private readonly ProtosDb m_protosDb;

        public UnlockedProtosDb(ProtosDb protosDb)
        {
            m_protosDb = protosDb;
        }

        public void Unlock(IProto proto)
        {
            m_unlocked.Add(proto.Id);
            if (proto is Proto p)
                p.IsLocked = false;
        }

        /// <summary>The protos of a loaded game show the unlocks that were saved.</summary>
        [InitAfterLoad(InitPriority.Normal)]
        private void syncLockStates()
        {
            foreach (Proto proto in m_protosDb.All())
                proto.IsLocked = !m_unlocked.Contains(proto.Id);
        }

        public bool IsUnlocked(IProto proto) => m_unlocked.Contains(proto.Id);

        public IEnumerable<T> FilterUnlocked<T>(IEnumerable<T> protos) where T : IProto => protos.Where(p => IsUnlocked(p));

        public IEnumerable<T> AllUnlocked<T>() where T : Proto => m_protosDb.All<T>().Where(IsUnlocked);
    }
}
