// Stand-in for the game's power grid (not the game's code): what the UI reads of a consumer.
namespace Mafi.Core.Factory.ElectricPower
{
    public interface IElectricityConsumerReadonly
    {
        Electricity PowerRequired { get; }
    }
}
