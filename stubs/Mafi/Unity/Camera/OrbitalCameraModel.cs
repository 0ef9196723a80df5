// Stand-in for the game's camera (not the game's code): the zoom, kept between its limits.
using System.Runtime.CompilerServices;
using Mafi.Core.UiState;

namespace Mafi.Unity.Camera
{
    public class OrbitalCameraModel
    {
        private readonly UiCameraState m_state = new UiCameraState();
        private readonly RelTile1f m_minPivotDistance = new RelTile1f(10);
        private readonly RelTile1f m_maxPivotDistance = new RelTile1f(500);

        public OrbitalCameraModel()
        {
            m_state.CameraPose.OrbitRadius = new RelTile1f(100);
        }

        public RelTile1f OrbitRadius => m_state.CameraPose.OrbitRadius;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetOrbitRadius(RelTile1f radius)
        {
            m_state.CameraPose.OrbitRadius = radius.Max(m_minPivotDistance).Min(m_maxPivotDistance);
        }
    }
}
