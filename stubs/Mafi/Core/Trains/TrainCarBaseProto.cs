// Stand-in for the game's trains (not the game's code): what every train car proto has.
using Mafi.Core.Entities;
using Mafi.Core.Prototypes;

namespace Mafi.Core.Trains
{
    public class TrainCarBaseProto : EntityProto
    {
        public static readonly RelTile1f T1_CAR_LENGTH = new RelTile1f(Fix32.FromInt(6));
        public const float T1_CAR_WIDTH_METERS = 3f;
        public const float T1_CAR_HEIGHT_METERS = 3.6f;

        public EntityCosts Costs { get; }
        public Duration BuildDurationPerProduct { get; private set; }
        public Duration BuildExtraDuration { get; private set; }

        public TrainCarBaseProto(ID id, Str strings, EntityCosts costs = null, Duration buildDurationPerProduct = default, Duration buildExtraDuration = default)
            : base(id, strings)
        {
            Costs = costs ?? EntityCosts.None;
            BuildDurationPerProduct = buildDurationPerProduct;
            BuildExtraDuration = buildExtraDuration;
        }
    }
}
