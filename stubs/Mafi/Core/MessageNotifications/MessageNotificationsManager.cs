// Stand-in for the game (not the game's code): message notifications; the Tweaks window is handed it.
namespace Mafi.Core.MessageNotifications
{
    public class MessageNotificationsManager : IMessageNotificationsManager
    {
    }
}
