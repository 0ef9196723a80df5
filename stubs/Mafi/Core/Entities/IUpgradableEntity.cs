// Stand-in for the game's upgradable entities (not the game's code).
using Mafi.Core.Prototypes;
using Mafi.Localization;

namespace Mafi.Core.Entities
{
    public interface IUpgradableEntity : IEntity
    {
        IProtoWithUpgrade UpgradableProto { get; }
        bool TryReplaceSelf(IProtoWithUpgrade newProto, bool dryRun, out LocStrFormatted errorMessage);
    }
}
