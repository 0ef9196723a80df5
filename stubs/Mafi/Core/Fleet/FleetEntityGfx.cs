// Stand-in for the game's fleet (not the game's code): how a ship part looks.
namespace Mafi.Core.Fleet
{
    public class FleetEntityGfx
    {
        public readonly string IconPath;
        public readonly string SubmodelName;

        public FleetEntityGfx(string iconPath, string submodelName = null)
        {
            IconPath = iconPath;
            SubmodelName = submodelName;
        }

        public override string ToString() => IconPath;
    }
}
