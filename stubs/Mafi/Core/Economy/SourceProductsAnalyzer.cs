// Stand-in for the game's analysis of where products come from (not the game's code).
namespace Mafi.Core.Economy
{
    public class SourceProductsAnalyzer
    {
    }
}
