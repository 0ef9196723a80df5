// Stand-in for the game's core ids (not the game's code): the core ids that Tweaks reads.
using Mafi.Core.Products;
using Mafi.Core.Ui.NotificationCenter;

namespace Mafi.Core
{
    public static partial class IdsCore
    {
        public static partial class Products
        {
            public static readonly ProductProto.ID Wood = new ProductProto.ID("Product_Wood");
        }

        public static partial class Messages
        {
            public static readonly MessageProto.ID TutorialOnTreesPlanting = new MessageProto.ID("TutorialOnTreesPlanting");
        }
    }
}
