// Stand-in for the game's vehicles (not the game's code): a group vehicles are listed in.
using Mafi.Core.Prototypes;

namespace Mafi.Core.Vehicles
{
    public class VehicleGroupProto : Proto
    {
        public readonly Gfx Graphics;
        public readonly bool IsHidden;

        public VehicleGroupProto(ID id, Str strings, Gfx graphics, bool isHidden = false) : base(id, strings)
        {
            Graphics = graphics;
            IsHidden = isHidden;
        }

        public class Gfx
        {
            public readonly string IconPath;

            public Gfx(string iconPath) { IconPath = iconPath; }

            public override string ToString() => IconPath;
        }
    }
}
