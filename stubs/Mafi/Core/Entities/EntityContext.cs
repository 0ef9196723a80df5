// Stand-in for the game's entities (not the game's code): the services handed to every entity.
using Mafi.Core.Prototypes;

namespace Mafi.Core.Entities
{
    public class EntityContext
    {
        public readonly ProtosDb ProtosDb;

        public EntityContext(ProtosDb protosDb)
        {
            ProtosDb = protosDb;
        }
    }
}
