// Stand-in for the game's prototypes (not the game's code): a tag of a proto.
namespace Mafi.Core.Prototypes
{
    public class Tag
    {
    }
}
