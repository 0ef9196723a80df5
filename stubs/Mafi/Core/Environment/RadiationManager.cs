// Stand-in for the game's radiation manager (not the game's code): counts the leaks reported.
namespace Mafi.Core.Environment
{
    public class RadiationManager : IRadiationManager
    {
        public int LeaksReported { get; private set; }

        public void ReportReactorRadiationLeak() => LeaksReported++;
    }
}
