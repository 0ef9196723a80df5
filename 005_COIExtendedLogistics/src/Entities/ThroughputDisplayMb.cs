/*
 * Shows the ItemsTransferredLastMonth figure of a ThroughputDisplay as text on a sign in the
 * entity's model. Initialize finds the TextMesh under the prototype's sign path and writes the
 * starting value. SyncUpdate then rewrites the text only when the game is not paused and the
 * figure has changed.
 */
using Mafi;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core;
using Mafi.Core.Ports;
using COIExtended.Logistics.Prototypes;
using Mafi.Unity;
using Mafi.Unity.Entities;
using Mafi.Unity.Entities.Static;
using UnityEngine;

namespace COIExtended.Logistics.Entities;

public class ThroughputDisplayMb : StaticEntityMb, IEntityMbWithSyncUpdate, IEntityMb, IDestroyableEntityMb
{
    private ThroughputDisplay m_entity;
    private Quantity m_displayedItemsTransferred;
    private Option<TextMesh> m_signTextMesh;

    public void Initialize(AssetsDb assetsDb, ThroughputDisplay entity, ThroughputDisplayProto proto)
    {
        base.Initialize(entity);
        m_entity = entity;
        m_displayedItemsTransferred = Quantity.Zero;
        // If the child or its TextMesh is missing, a warning is logged and m_signTextMesh stays
        // empty, so UpdateSignDisplay does nothing.
        if (base.transform.TryFindChild(proto.Graphics.SignObjectPath, out var child) && child.TryGetComponent<TextMesh>(out var component))
        {
            m_signTextMesh = component;
            UpdateSignDisplay();
        }
        else
        {
            Log.Warning("Failed to locate sign TextMesh on game object '" + base.gameObject.name + "'.");
        }
    }

    void IEntityMbWithSyncUpdate.SyncUpdate(GameTime time)
    {
        if (!time.IsGamePaused && m_displayedItemsTransferred != m_entity.ItemsTransferredLastMonth)
        {
            m_displayedItemsTransferred = m_entity.ItemsTransferredLastMonth;
            UpdateSignDisplay();
        }
    }

    private void UpdateSignDisplay()
    {
        if (m_signTextMesh.HasValue)
        {
            m_signTextMesh.Value.text = $"{m_displayedItemsTransferred.Value}";
        }
    }
}
