// Stand-in for the game's weather rendering (not the game's code): whether fog is drawn.
using System.Runtime.CompilerServices;

namespace Mafi.Unity.Weather
{
    public class FogController
    {
        public bool IsFogRendered { get; private set; } = true;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetFogRenderingState(bool isEnabled)
        {
            IsFogRendered = isEnabled;
            Log.Info($"Fog rendering {(isEnabled ? "on" : "off")}");
        }
    }
}
