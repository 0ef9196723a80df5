// Stand-in for the game's research node details (not the game's code).
using Mafi.Unity.UiToolkit.Component;

namespace Mafi.Unity.Ui.Research
{
    public class ResearchDetailUi : UiComponent
    {
    }
}
