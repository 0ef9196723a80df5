/*
 * Builds the visual object for each ThroughputDisplay by creating the model for its prototype,
 * attaching a ThroughputDisplayMb and initializing it with the entity.
 */
using COIExtended.Logistics.Prototypes;
using Mafi;
using Mafi.Base;
using Mafi.Unity;
using Mafi.Unity.Entities;

namespace COIExtended.Logistics.Entities;

// Mod's Mb Factory.
[GlobalDependency(RegistrationMode.AsEverything, false, false)]
internal class ThroughputDisplayMbFactory : IEntityMbFactory<ThroughputDisplay>, IFactory<ThroughputDisplay, EntityMb>
{
    private readonly ProtoModelFactory m_modelFactory;
    private readonly AssetsDb m_assetsDb;

    public ThroughputDisplayMbFactory(ProtoModelFactory modelFactory, AssetsDb assetsDb)
    {
        m_modelFactory = modelFactory;
        m_assetsDb = assetsDb;
    }

    public EntityMb Create(ThroughputDisplay entity)
    {
        var go = m_modelFactory.CreateModelFor(entity.Prototype);
        ThroughputDisplayMb mb = go.AddComponent<ThroughputDisplayMb>();
        // Initialize searches the model's children for the sign, so it must run after the model
        // exists and the component is attached.
        mb.Initialize(m_assetsDb, entity, entity.Prototype);
        return mb;
    }
}
