// Stand-in for the game (not the game's code): message notifications.
namespace Mafi.Core.MessageNotifications
{
    public interface IMessageNotificationsManager
    {
    }
}
