// Stand-in for the game's weather rendering (not the game's code): clouds, fog and weather effects,
// all drawn when the game loads.
using System.Runtime.CompilerServices;

namespace Mafi.Unity.Weather
{
    [GlobalDependency(RegistrationMode.AsSelf)]
    public class WeatherController
    {
        private readonly FogController m_fogController;

        public bool AreCloudsEnabled { get; private set; }
        public bool AreWeatherEffectsVisible { get; private set; }

        public WeatherController(FogController fogController)
        {
            m_fogController = fogController;
            initState();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void initState()
        {
            AreCloudsEnabled = true;
            AreWeatherEffectsVisible = true;
        }

        public void SetCloudsEnabled(bool isEnabled)
        {
            AreCloudsEnabled = isEnabled;
            Log.Info($"Clouds rendering {(isEnabled ? "on" : "off")}");
        }

        public void SetWeatherEffectsVisibility(bool isVisible)
        {
            AreWeatherEffectsVisible = isVisible;
            Log.Info($"Weather effects {(isVisible ? "shown" : "hidden")}");
        }
    }
}
