// Stand-in for the game's reactor entity (not the game's code): power follows the target level, the
// heat it makes goes to the exchanger, and the exchanger turns one unit of water into steam a step.
using Mafi.Core.Entities;
using Mafi.Core.Environment;
using Mafi.Core.Maintenance;
using Mafi.Core.Notifications;
using Mafi.Core.Products;

namespace Mafi.Core.Factory.NuclearReactors
{
    public class NuclearReactor : Entity, IEntityWithSimUpdate
    {
        public enum State
        {
            Working,
            Inactive,
            Broken,
            BrokenNotInteractable,
            MissingWorkers,
        }

        public static readonly Percent MAX_POWER_INCREASE_PER_TICK = 10.Percent();
        public static readonly Percent MAX_POWER_DECREASE_PER_TICK = 20.Percent();
        public const int POWER_LEVEL_HEAT_CAPACITY = 100;
        public static readonly Duration MELTDOWN_OVERHEAT_DAMAGE_INTERVAL = 100.Ticks();

        private readonly ProductBuffer m_waterInBuffer;
        private readonly ProductBuffer m_steamOutBuffer;
        private readonly ProductBuffer m_coolantInBuffer;
        private readonly ProductBuffer m_coolantOutBuffer;
        private readonly IProductsManager m_productsManager;
        private readonly IRadiationManager m_radiationManager;
        private readonly EntityNotificator m_isInMeltdownNotif = new EntityNotificator();
        private readonly EntityNotificator m_lacksMaintenanceNotif = new EntityNotificator();
        private int m_heatInExchanger;
        private int m_heatPerOutput;
        private int m_maxHeatInExchanger = 1000;
        private int m_heatInEmergencyCooler;
        private NuclearReactorProto.EnrichmentStepData? m_enrichmentStepData;
        private Duration m_meltdownEventRemaining;

        public new NuclearReactorProto Prototype => (NuclearReactorProto)base.Prototype;
        public bool IsEnabled { get; set; } = true;
        public IEntityMaintenanceProvider Maintenance { get; } = new EntityMaintenanceProvider();
        public State CurrentState { get; private set; } = State.Inactive;
        public Percent TargetPowerLevel { get; set; } = Percent.Hundred;
        public Percent CurrentPowerLevel { get; private set; }
        public bool IsInMeltdown { get; private set; }
        public int HeatAmount { get; private set; }
        public int StartEmergencyCoolingAtHeat { get; } = 8000;
        public int MeltdownAtHeat { get; } = 10000;
        public ProductBuffer WaterIn => m_waterInBuffer;
        public ProductBuffer SteamOut => m_steamOutBuffer;

        public NuclearReactor(EntityId id, NuclearReactorProto proto, IProductsManager productsManager, IRadiationManager radiationManager)
            : base(id, proto)
        {
            m_productsManager = productsManager;
            m_radiationManager = radiationManager;
            m_heatPerOutput = proto.HeatPerOutput;
            m_waterInBuffer = new ProductBuffer(100.Quantity(), proto.WaterIn);
            m_steamOutBuffer = new ProductBuffer(100.Quantity(), proto.SteamOut);
            m_coolantInBuffer = new ProductBuffer(Quantity.Zero, null);
            m_coolantOutBuffer = new ProductBuffer(Quantity.Zero, null);
        }

        public void SimUpdate()
        {
            State state = !IsEnabled ? (Maintenance.Status.IsBroken ? State.Broken : State.Inactive)
                : IsMissingWorkers(this) ? State.MissingWorkers : State.Working;
            Percent target = getTargetPowerAndSetState(state);
            CurrentPowerLevel += (target - CurrentPowerLevel).Clamp(-MAX_POWER_DECREASE_PER_TICK, MAX_POWER_INCREASE_PER_TICK);
            if (CurrentPowerLevel.IsPositive)
                generateHeatAndConsumeFuel();
            if (m_heatInExchanger < m_maxHeatInExchanger)
            {
                int transfer = 100 * HeatAmount / POWER_LEVEL_HEAT_CAPACITY;
                m_heatInExchanger += transfer;
                HeatAmount -= transfer;
            }
            if (m_heatInExchanger >= m_heatPerOutput && m_waterInBuffer.IsNotEmpty && !m_steamOutBuffer.IsFull)
            {
                m_heatInExchanger -= m_heatPerOutput;
                m_waterInBuffer.RemoveExactly(Quantity.One);
                m_productsManager.ProductDestroyed(m_waterInBuffer.Product, Quantity.One, DestroyReason.Consumed);
                m_steamOutBuffer.StoreExactly(Quantity.One);
                m_productsManager.ProductCreated(m_steamOutBuffer.Product, Quantity.One, CreateReason.Production);
            }
        }

        private static bool IsMissingWorkers(NuclearReactor reactor) => false;

        private void trySendOutputs() { }

        private Percent getTargetPowerAndSetState(State state)
        {
            CurrentState = state;
            return state == State.Working ? TargetPowerLevel : Percent.Zero;
        }

        /// <summary>The stand-in's fuel never runs out: 100 heat a step at full power.</summary>
        private void generateHeatAndConsumeFuel() => HeatAmount += CurrentPowerLevel.Apply(100);

        private void startMeltdown()
        {
            IsInMeltdown = true;
            m_meltdownEventRemaining = MELTDOWN_OVERHEAT_DAMAGE_INTERVAL;
        }

        private void doMeltdownDamage() { }
    }
}
