// Stand-in for the game's pannable, zoomable view (not the game's code): its zoom and its limits.
namespace Mafi.Unity.Ui.Library
{
    public class PanAndZoom
    {
        private float m_minZoom = 0.1f;
        private float m_maxZoom = 2f;
        private float m_currentZoom = 1f;
        private float m_zoomScrollSpeed = 0.25f;

        public float MinZoom => m_minZoom;
        public float MaxZoom => m_maxZoom;
        public float ZoomScrollSpeed => m_zoomScrollSpeed;

        public void SetZoom(float zoom) => m_currentZoom = System.Math.Clamp(zoom, m_minZoom, m_maxZoom);
    }
}
