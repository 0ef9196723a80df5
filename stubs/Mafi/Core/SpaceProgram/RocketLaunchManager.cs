// Stand-in for the game's rocket launches (not the game's code): tells who listens of each launch.
using Mafi.Serialization;

namespace Mafi.Core.SpaceProgram
{
    [GlobalDependency(RegistrationMode.AsEverything)]
    [GenerateSerializer]
    public class RocketLaunchManager : IRocketLaunchManager
    {
        private readonly Event<RocketEntity> m_rocketLaunched = new Event<RocketEntity>();

        public IEvent<RocketEntity> RocketLaunched => m_rocketLaunched;

        public void Launch(RocketEntity rocket) => m_rocketLaunched.Invoke(rocket);
    }
}
