using Mafi;
using Mafi.Core.Entities;
using Mafi.Core.Input;

namespace COIExtended.Core.Factory.Overclocking
{
    /// <summary>
    /// Sets a machine's overclock rate; sent by the machine inspector's overclock field and slider.
    /// </summary>
    public sealed class OverclockSetOverclockSpeedCmd : InputCommand
    {
        public readonly EntityId MachineId;
        public readonly Percent OverclockRate;

        public OverclockSetOverclockSpeedCmd(EntityId machineId, Percent overclockRate)
        {
            MachineId = machineId;
            OverclockRate = overclockRate;
        }
    }
}
