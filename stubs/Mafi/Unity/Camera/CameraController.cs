// Stand-in for the game's camera (not the game's code): zoom by shortcut, terrain clipping and damping.
using Mafi.Unity.InputControl;

namespace Mafi.Unity.Camera
{
    public class CameraController
    {
        private readonly OrbitalCameraModel m_model;
        private readonly ShortcutsManager m_shortcutsManager;
        private bool m_skipTerrainClipCheckOverride;
        private bool m_dampingReleased;

        public CameraController(OrbitalCameraModel model, ShortcutsManager shortcutsManager)
        {
            m_model = model;
            m_shortcutsManager = shortcutsManager;
        }

        /// <summary>Zooms out (twice the distance) or in (half of it); prints where the camera is.</summary>
        public bool InputUpdate()
        {
            if (m_shortcutsManager.IsDown(m_shortcutsManager.ZoomOut))
                m_model.SetOrbitRadius(m_model.OrbitRadius * 2);
            else if (m_shortcutsManager.IsDown(m_shortcutsManager.ZoomIn))
                m_model.SetOrbitRadius(m_model.OrbitRadius * Fix32.FromDouble(0.5));
            else
                return false;
            Log.Info($"Camera: orbit radius {m_model.OrbitRadius}, terrain clipping {(m_skipTerrainClipCheckOverride ? "off" : "on")}, damping {(m_dampingReleased ? "released" : "on")}");
            return true;
        }

        /// <summary>Moves the camera over the point.</summary>
        public void PanTo(Tile2f point) => Log.Info($"Camera: moved to {point}");

        private void ReleaseDamping()
        {
            m_dampingReleased = true;
        }
    }
}
