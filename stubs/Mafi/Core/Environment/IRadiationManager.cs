// Stand-in for the game's radiation interface (not the game's code).
namespace Mafi.Core.Environment
{
    public interface IRadiationManager
    {
        void ReportReactorRadiationLeak();
    }
}
