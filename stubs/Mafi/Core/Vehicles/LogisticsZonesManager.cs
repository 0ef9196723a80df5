// Stand-in for the game's logistics zones (not the game's code): one default zone.
using Mafi.Collections;

namespace Mafi.Core.Vehicles
{
    public class LogisticsZonesManager
    {
        public LogisticsZone DefaultZone { get; }
        public Lyst<LogisticsZone> AllZones { get; } = new Lyst<LogisticsZone>();

        public LogisticsZonesManager()
        {
            DefaultZone = new LogisticsZone(0, "Default zone");
            AllZones.Add(DefaultZone);
        }
    }
}
