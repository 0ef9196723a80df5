// Stand-in for the game's transports (not the game's code): a transport may be cut at any of its tiles.
using Mafi.Localization;

namespace Mafi.Core.Factory.Transports
{
    public class TransportsConstructionHelper
    {
        public bool CanPlaceMiniZipperAt(Transport transport, Tile3i position, out CanPlaceMiniZipperAtResult result, out LocStrFormatted error)
        {
            result = new CanPlaceMiniZipperAtResult(transport, position);
            error = LocStrFormatted.Empty;
            return true;
        }
    }
}
