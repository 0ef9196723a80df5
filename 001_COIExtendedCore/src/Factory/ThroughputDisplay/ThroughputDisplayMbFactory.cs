/*
 * Builds the Unity object for a throughput display entity by creating its prototype's model,
 * attaching the display behaviour and initializing that behaviour with the entity and prototype.
 */
using Mafi;
using Mafi.Unity;
using Mafi.Unity.Entities;
using UnityEngine;

namespace COIExtended.Core.Factory.ThroughputDisplay;

[GlobalDependency(RegistrationMode.AsEverything)]
internal class ThroughputDisplayMbFactory : IEntityMbFactory<ThroughputDisplay> {
    private readonly ProtoModelFactory m_modelFactory;
    private readonly AssetsDb m_assetsDb;

    public ThroughputDisplayMbFactory(ProtoModelFactory modelFactory, AssetsDb assetsDb) {
        m_modelFactory = modelFactory;
        m_assetsDb = assetsDb;
    }

    public EntityMb Create(ThroughputDisplay entity) {
        // The model must exist before the behaviour is added, because Initialize searches its
        // children for the sign object.
        GameObject model = m_modelFactory.CreateModelFor<ThroughputDisplayProto>(entity.Prototype);
        var mb = model.AddComponent<ThroughputDisplayMb>();
        mb.Initialize(m_assetsDb, entity, entity.Prototype);
        return mb;
    }
}
