// Stand-in for the game's notifications (not the game's code): hands out entity notificators.
using Mafi.Core.Prototypes;

namespace Mafi.Core.Notifications
{
    public class NotificationsManager
    {
        public EntityNotificator CreateNotificatorFor(Proto.ID notificationId) => new EntityNotificator();
    }
}
