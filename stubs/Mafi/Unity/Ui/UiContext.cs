// Stand-in for the game's UI (not the game's code): the services every window and inspector gets.
using Mafi.Core.Entities;
using Mafi.Core.Input;
using Mafi.Core.Vehicles;
using Mafi.Unity.Camera;
using Mafi.Core.Prototypes;

namespace Mafi.Unity.Ui
{
    public class UiContext
    {
        public readonly ProtosDb ProtosDb;
        public readonly UnlockedProtosDb UnlockedProtosDbForUi;
        public readonly IInputScheduler InputScheduler;
        public readonly IUnityInputMgr InputMgr;
        public readonly CameraController CameraController;
        public readonly EntitiesManager EntitiesManager;
        public readonly VehiclesManager VehiclesManager;
        private readonly DependencyResolver m_resolver;

        public UiContext(ProtosDb protosDb, UnlockedProtosDb unlockedProtosDb, InputScheduler inputScheduler, IUnityInputMgr inputMgr,
            CameraController cameraController, EntitiesManager entitiesManager, VehiclesManager vehiclesManager, DependencyResolver resolver)
        {
            ProtosDb = protosDb;
            UnlockedProtosDbForUi = unlockedProtosDb;
            InputScheduler = inputScheduler;
            InputMgr = inputMgr;
            CameraController = cameraController;
            EntitiesManager = entitiesManager;
            VehiclesManager = vehiclesManager;
            m_resolver = resolver;
        }

        /// <summary>Taken when first asked for: the inspectors it opens are built with this context.</summary>
        public InspectorsManager InspectorsManager => m_resolver.Resolve<InspectorsManager>();

        public Mafi.Unity.InputControl.ShortcutsManager ShortcutsManager => m_resolver.Resolve<Mafi.Unity.InputControl.ShortcutsManager>();

        public Mafi.Core.Maintenance.MaintenanceManager MaintenanceManager => m_resolver.Resolve<Mafi.Core.Maintenance.MaintenanceManager>();
    }
}
