// Stand-in for the game's prototype database (not the game's code).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mafi.Core.Prototypes
{
    public class ProtosDb
    {
        private readonly Dictionary<Proto.ID, Proto> m_protos = new Dictionary<Proto.ID, Proto>();
        private readonly List<Proto> m_ordered = new List<Proto>();

        /// <summary>Adds a proto; a second proto with an id already there is refused.</summary>
        public T Add<T>(T proto, bool overrideExistingProtoConcreteness = false) where T : Proto
        {
            if (m_protos.ContainsKey(proto.Id))
                throw new InvalidOperationException($"Proto '{proto.Id}' is already registered.");
            m_protos.Add(proto.Id, proto);
            m_ordered.Add(proto);
            return proto;
        }

        public Option<T> Get<T>(Proto.ID id) where T : Proto
            => m_protos.TryGetValue(id, out Proto proto) ? proto as T : Option<T>.None;

        public Option<Proto> Get(Proto.ID id) => Get<Proto>(id);

        public bool TryGetProto<T>(Proto.ID id, out T proto) where T : Proto
        {
            proto = Get<T>(id).ValueOrNull;
            return proto != null;
        }

        public T GetOrThrow<T>(Proto.ID id) where T : Proto
            => Get<T>(id).ValueOrNull ?? throw new InvalidOperationException($"Proto '{id}' of type {typeof(T).Name} not found.");

        /// <summary>Removes the proto with that id and returns it; throws when there is none.</summary>
        public Proto RemoveOrThrow(Proto.ID id)
        {
            if (!m_protos.Remove(id, out Proto proto))
                throw new InvalidOperationException($"Proto '{id}' cannot be removed: it is not registered.");
            m_ordered.Remove(proto);
            return proto;
        }

        public IEnumerable<T> All<T>() => m_ordered.OfType<T>();

        public IEnumerable<Proto> All() => m_ordered;
    }
}
