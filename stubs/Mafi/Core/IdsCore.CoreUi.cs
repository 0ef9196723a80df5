// Stand-in for the game's core ids (not the game's code): the ids that Core's inspectors read.
namespace Mafi.Core
{
    public static partial class IdsCore
    {
        public static partial class PropertyIds
        {
            public const string WorldMinesEfficiency = "WorldMinesEfficiency";
        }
    }
}
