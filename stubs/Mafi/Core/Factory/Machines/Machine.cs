// Stand-in for the game's machine entity (not the game's code): its prototype's needs, a speed and
// its copyable settings. The getters stay out of line so that patches of them take effect.
using System.Runtime.CompilerServices;
using Mafi.Core.Entities;
using Mafi.Core.Factory.ComputingPower;
using Mafi.Core.Maintenance;
using Mafi.Core.Population;

namespace Mafi.Core.Factory.Machines
{
    public class Machine : Entity, IComputingConsumingEntity, IMaintainedEntity, IEntityWithWorkers, IEntityWithCloneableConfig
    {
        public enum State
        {
            None,
            Idle,
            Working,
            Paused,
            Broken,
            NoRecipe,
            WaitingForInput,
            OutputFull,
            NoWorkers,
            NoPower,
            NoComputing,
            InvalidPlacement,
        }

        public new MachineProto Prototype => (MachineProto)base.Prototype;

        public State CurrentState { get; protected set; } = State.Idle;

        public Machine(EntityId id, MachineProto prototype) : base(id, prototype) { }

        public Percent SpeedFactor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => Percent.Hundred;
        }

        public Electricity PowerRequired
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => Prototype.ElectricityConsumed;
        }

        Computing IComputingConsumingEntity.ComputingRequired
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => Prototype.ComputingConsumed;
        }

        MaintenanceCosts IMaintainedEntity.MaintenanceCosts
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => Prototype.Costs.Maintenance;
        }

        int IEntityWithWorkers.WorkersNeeded
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => Prototype.Costs.Workers;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddToConfig(EntityConfigData data) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ApplyConfig(EntityConfigData data) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnDestroy() { }
    }
}
