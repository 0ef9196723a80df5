using Mafi.Core.Mods;
using Mafi.Core.Prototypes;
using Mafi.Core.Research;

namespace COIExtended.Core.Research
{
    /// <summary>
    /// Registers the technologies that Core's research nodes unlock: machine overclocking and the
    /// satellite network. The nodes take their descriptions from these protos.
    /// </summary>
    internal class ExtraTechnologyData : IModData
    {
        public void RegisterData(ProtoRegistrator registrator)
        {
            registrator.PrototypesDb.Add(new TechnologyProto(Ids.Technology.Overclocking, Proto.CreateStr(Ids.Technology.Overclocking,
                "Overclocking", "Lets machines run faster than their design speed, from 10% up to 300%, for more power, maintenance and workers.")));
            registrator.PrototypesDb.Add(new TechnologyProto(Ids.Technology.SatelliteNetwork, Proto.CreateStr(Ids.Technology.SatelliteNetwork,
                "Satellite network", "Lets launched satellites serve ground receivers, which turn their signal into power, computing or research.")));
        }
    }
}
