/*
 * Unity-side view that shows a throughput display's items transferred last month as sign text and
 * turns the sign to the entity's display angle. Initialize finds the sign and sets the first text
 * and rotation. SyncUpdate then runs each tick: it re-applies the rotation when the angle changes
 * and refreshes the number only when one of the conditions in SyncUpdate calls for it.
 */
using Mafi;
using Mafi.Core;
using Mafi.Unity;
using Mafi.Unity.Entities;
using Mafi.Unity.Entities.Conveyor;
using Mafi.Unity.Entities.Static;
using TMPro;
using UnityEngine;

namespace COIExtended.Core.Factory.ThroughputDisplay;

public class ThroughputDisplayMb : StaticEntityMb, IEntityMbWithSyncUpdate {
    private ThroughputDisplay m_entity;
    private AngleDegrees1f m_lastKnownAngle = AngleDegrees1f.Zero;
    private Quantity m_displayedItemsTransferred;
    private Option<TextMeshPro> m_signTextMesh;

    private int m_ticksSinceLastUpdate;
    private const int MIN_TICKS_BETWEEN_UPDATES = 10;
    private const int MIN_CHANGE_THRESHOLD_VALUE = 10;
    private static int s_globalUpdateOffset;
    private readonly int m_updateOffset;
    private bool m_needsInitialUpdate = true;

    private string m_cachedDisplayText = "0";
    private int m_lastDisplayedValue = 0;

    public ThroughputDisplayMb() {
        // Each new instance takes the next shared counter value modulo 10, so displays spread
        // their timed refreshes over different ticks; e.g. counter 12 gives offset 2.
        m_updateOffset = s_globalUpdateOffset++ % MIN_TICKS_BETWEEN_UPDATES;
    }

    public void Initialize(AssetsDb assetsDb, ThroughputDisplay entity, ThroughputDisplayProto proto) {
        base.Initialize(entity);
        m_entity = entity;
        m_displayedItemsTransferred = entity.ItemsTransferredLastMonth;
        m_lastKnownAngle = entity.DisplayAngle;
        m_needsInitialUpdate = true;

        m_lastDisplayedValue = m_displayedItemsTransferred.Value;
        m_cachedDisplayText = m_lastDisplayedValue.ToString();

        if (base.transform.TryFindChild(proto.Graphics.SignObjectPath, out var signObject) &&
            signObject.TryGetComponent<TextMeshPro>(out var component)) {
            m_signTextMesh = component;
            // Reflected entities get the sign object's local Y and Z scale flipped.
            if (entity.Transform.IsReflected) {
                signObject.localScale = new Vector3(1f, -1f, -1f);
            }

            UpdateSignDisplay();
            ApplyRotation(entity.DisplayAngle);
        } else {
            Log.Warning("Failed to locate sign TextMesh on game object '" + gameObject.name + "'.");
        }
    }

    void IEntityMbWithSyncUpdate.SyncUpdate(GameTime time) {
        // While paused, both the rotation check and the refresh are skipped, but only after the
        // first update has run.
        if (time.IsGamePaused && !m_needsInitialUpdate) {
            return;
        }

        if (m_lastKnownAngle != m_entity.DisplayAngle) {
            m_lastKnownAngle = m_entity.DisplayAngle;
            ApplyRotation(m_lastKnownAngle);
        }

        m_ticksSinceLastUpdate++;

        // With offset 2, the first timed refresh comes when the counter reaches 8, since the
        // counter restarts at 0 after each refresh.
        bool staggeredTimeElapsed = (m_ticksSinceLastUpdate + m_updateOffset) % MIN_TICKS_BETWEEN_UPDATES == 0;

        Quantity currentValue = m_entity.ItemsTransferredLastMonth;
        int currentIntValue = currentValue.Value;
        int previousIntValue = m_displayedItemsTransferred.Value;
        int valueDifference = Mathf.Abs(currentIntValue - previousIntValue);

        // Example: with 100 shown, a current value of 109 waits for the timer, 110 updates at
        // once, and any drop to 0 shows immediately.
        bool shouldUpdateDisplay = m_needsInitialUpdate ||
                                   valueDifference >= MIN_CHANGE_THRESHOLD_VALUE ||
                                   staggeredTimeElapsed ||
                                   (currentIntValue == 0 && previousIntValue != 0);

        if (shouldUpdateDisplay) {
            m_displayedItemsTransferred = currentValue;
            m_ticksSinceLastUpdate = 0;
            m_needsInitialUpdate = false;

            // The stored quantity advances on every refresh, but the string is rebuilt and pushed
            // to the sign only when the integer differs from what is shown.
            if (currentIntValue != m_lastDisplayedValue) {
                m_lastDisplayedValue = currentIntValue;
                m_cachedDisplayText = currentIntValue.ToString();
                UpdateSignDisplay();
            }
        }
    }

    private void UpdateSignDisplay() {
        if (m_signTextMesh.HasValue) {
            m_signTextMesh.Value.text = m_cachedDisplayText;
        }
    }

    private void ApplyRotation(AngleDegrees1f angle) {
        if (!m_signTextMesh.HasValue) {
            return;
        }

        var textTransform = m_signTextMesh.Value.transform;
        // Sets the world rotation, tilted 90 degrees about X and turned by the angle about Y, so
        // the parent's rotation does not add to it.
        textTransform.rotation = Quaternion.Euler(90f, angle.Degrees.ToFloat(), 0);
    }
}
