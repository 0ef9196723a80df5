// Stand-in for the game's per-entity notification (not the game's code): whether it is shown.
using Mafi.Core.Entities;

namespace Mafi.Core.Notifications
{
    public class EntityNotificator
    {
        public bool IsActive { get; private set; }

        public void NotifyIff(bool condition, IEntity entity) => IsActive = condition;
    }
}
