// Stand-in for the game's layout entities (not the game's code).
namespace Mafi.Core.Entities.Static.Layout
{
    public interface IEntityLayoutParser
    {
        EntityLayout ParseLayoutOrThrow(params string[] lines);

        EntityLayout ParseLayoutOrThrow(EntityLayoutParams layoutParams, params string[] lines);
    }
}
