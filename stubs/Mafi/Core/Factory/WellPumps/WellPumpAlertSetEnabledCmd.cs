// Stand-in for the game's command that turns a pump's low-reserve alert on or off (not the game's code).
using Mafi.Core.Entities;
using Mafi.Core.Input;

namespace Mafi.Core.Factory.WellPumps
{
    public sealed class WellPumpAlertSetEnabledCmd : InputCommand
    {
        public readonly EntityId EntityId;
        public readonly bool IsEnabled;

        public WellPumpAlertSetEnabledCmd(EntityId entityId, bool isEnabled)
        {
            EntityId = entityId;
            IsEnabled = isEnabled;
        }
    }
}
