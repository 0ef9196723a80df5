// Stand-in for the game's notifications (not the game's code): hands out entity notificators.
using Mafi.Core.Prototypes;

namespace Mafi.Core.Notifications
{
    [GlobalDependency(RegistrationMode.AsEverything)]
    public class NotificationsManager : INotificationsManager
    {
        public EntityNotificator CreateNotificatorFor(Proto.ID notificationId) => new EntityNotificator();
    }
}
