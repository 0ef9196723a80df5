// Stand-in for the game's entities (not the game's code): the title an entity is shown under.
namespace Mafi.Core.Entities
{
    public static class EntityExtensions
    {
        public static string GetTitle(this IEntity entity) => $"{entity.Prototype.Strings.Name} #{entity.Id}";
    }
}
