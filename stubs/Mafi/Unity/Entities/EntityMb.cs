// Stand-in for the game's entity views (not the game's code): a component showing an entity.
using Mafi.Core.Entities;
using UnityEngine;

namespace Mafi.Unity.Entities
{
    public class EntityMb : MonoBehaviour, IEntityMb
    {
        public IEntity Entity { get; private set; }

        public void Initialize(IEntity entity) => Entity = entity;
    }
}
