// Stand-in for the game's UI (not the game's code): the services every window and inspector gets.
using Mafi.Core.Input;
using Mafi.Core.Input;
using Mafi.Core.Prototypes;

namespace Mafi.Unity.Ui
{
    public class UiContext
    {
        public readonly ProtosDb ProtosDb;
        public readonly UnlockedProtosDb UnlockedProtosDbForUi;
        public readonly IInputScheduler InputScheduler;

        public UiContext(ProtosDb protosDb, UnlockedProtosDb unlockedProtosDb, InputScheduler inputScheduler)
        {
            ProtosDb = protosDb;
            UnlockedProtosDbForUi = unlockedProtosDb;
            InputScheduler = inputScheduler;
        }
    }
}
