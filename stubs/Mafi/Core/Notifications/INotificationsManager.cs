// Stand-in for the game's notifications (not the game's code).
using Mafi.Core.Prototypes;

namespace Mafi.Core.Notifications
{
    public interface INotificationsManager
    {
        EntityNotificator CreateNotificatorFor(Proto.ID notificationId);
    }
}
