// Stand-in for the game's vehicles (not the game's code): builds a vehicle's fuel tank from the
// products it is given (the tank is kept by the vehicle, not added to the protos db).
using Mafi.Core.Entities.Dynamic;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;

namespace Mafi.Core.Vehicles
{
    public class FuelTankProtoBuilder
    {
        private readonly ProtosDb m_protosDb;

        public FuelTankProtoBuilder(ProtosDb protosDb) { m_protosDb = protosDb; }

        public State Start(Proto.ID vehicleId) => new State(m_protosDb, vehicleId);

        public class State
        {
            private readonly ProtosDb m_protosDb;
            private readonly Proto.ID m_vehicleId;
            private ProductProto m_fuel;
            private Quantity m_capacity;
            private Duration m_duration;
            private Duration m_reserve;
            private Percent m_idle;
            private Option<ProductProto> m_waste;
            private Percent m_wasteRatio;

            public State(ProtosDb protosDb, Proto.ID vehicleId)
            {
                m_protosDb = protosDb;
                m_vehicleId = vehicleId;
            }

            public State SetReserve(Duration reserve) { m_reserve = reserve; return this; }

            public State SetIdleFuelConsumption(Percent idle) { m_idle = idle; return this; }

            public State SetProduct(Proto.ID productId, Quantity capacity, Duration duration)
            {
                m_fuel = m_protosDb.GetOrThrow<ProductProto>(productId);
                m_capacity = capacity;
                m_duration = duration;
                return this;
            }

            public State SetWasteProduct(Proto.ID productId, Percent ratio)
            {
                m_waste = m_protosDb.GetOrThrow<ProductProto>(productId);
                m_wasteRatio = ratio;
                return this;
            }

            public FuelTankProto BuildTank()
                => new FuelTankProto(m_fuel, m_capacity, m_duration, m_reserve, m_idle, m_waste, m_wasteRatio);
        }
    }
}
