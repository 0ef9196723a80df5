// Stand-in for the game's Unity part (not the game's code): the entity under the cursor, which the
// host sets before a click.
using Mafi.Core.Entities;

namespace Mafi.Unity.InputControl
{
    public class CursorPickingManager
    {
        /// <summary>The entity under the cursor now, if any.</summary>
        public IEntity HoveredEntity { get; set; }

        public Option<T> PickEntity<T>() where T : class, IEntity => HoveredEntity as T;
    }
}
