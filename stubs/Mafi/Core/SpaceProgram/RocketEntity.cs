// Stand-in for the game's rocket (not the game's code): what it carries.
namespace Mafi.Core.SpaceProgram
{
    public class RocketEntity
    {
        public ProductQuantity Cargo { get; }

        public RocketEntity(ProductQuantity cargo) { Cargo = cargo; }

        public override string ToString() => $"rocket with {Cargo}";
    }
}
