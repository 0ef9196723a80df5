// Stand-in for the game's zippers (not the game's code): products waiting in a buffer since a step.
namespace Mafi.Core.Factory.Zippers
{
    public readonly struct ZipBuffProduct
    {
        public readonly ProductQuantity ProductQuantity;
        public readonly SimStep EnqueuedAtStep;

        public ZipBuffProduct(ProductQuantity productQuantity, SimStep enqueuedAtStep)
        {
            ProductQuantity = productQuantity;
            EnqueuedAtStep = enqueuedAtStep;
        }

        public override string ToString() => $"{ProductQuantity} since step {EnqueuedAtStep}";
    }
}
