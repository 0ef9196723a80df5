// Stand-in for the game's conveyors manager (not the game's code): the built conveyors.
using System.Collections.Generic;
using System.Linq;
using Mafi.Core.Entities;

namespace Mafi.Core.Factory.Transports
{
    public class TransportsManager
    {
        private readonly EntitiesManager m_entitiesManager;

        public TransportsManager(EntitiesManager entitiesManager)
        {
            m_entitiesManager = entitiesManager;
        }

        public IEnumerable<Transport> Transports => m_entitiesManager.GetAllEntitiesOfType<Transport>().ToArray();
    }
}
