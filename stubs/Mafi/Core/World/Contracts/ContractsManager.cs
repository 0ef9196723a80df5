// Stand-in for the game's contracts manager (not the game's code): how much a ship of some modules
// carries in one trip of a contract. Each module holds one product; its capacity depends on the kind
// of product. Estimates are kept per contract once computed.
using System.Runtime.CompilerServices;
using Mafi.Collections;
using Mafi.Core.Products;

namespace Mafi.Core.World.Contracts
{
    public class ContractsManager
    {
        private readonly struct ContractEstimateData
        {
            public readonly int ModulesCount;
            public readonly Quantity MaxToImport;
            public readonly Quantity MaxToExport;

            public ContractEstimateData(int modulesCount, Quantity maxToImport, Quantity maxToExport)
            {
                ModulesCount = modulesCount;
                MaxToImport = maxToImport;
                MaxToExport = maxToExport;
            }
        }

        private static readonly Quantity DEFAULT_MODULE_CAPACITY = 500.Quantity();
        private readonly Dict<ProductType, Quantity> m_modulesCapacities = new Dict<ProductType, Quantity>();
        private readonly Dict<ContractProto, Lyst<ContractEstimateData>> m_contractsEstimatesCache = new Dict<ContractProto, Lyst<ContractEstimateData>>();

        public Quantity GetToBuy(ContractProto contract) => contract.QuantityToBuy;

        /// <summary>
        /// Whole exchanges of the contract that fit both capacities: what is paid out and what comes
        /// in.
        /// </summary>
        public void GetContractStatsForCapacities(ContractProto contract, Quantity importCapacity, Quantity exportCapacity,
            out Quantity maxToExport, out Quantity maxToImport)
        {
            int exchanges = System.Math.Min(importCapacity.Value / contract.QuantityToBuy.Value, exportCapacity.Value / contract.QuantityToPayWith.Value);
            maxToExport = contract.QuantityToPayWith * exchanges;
            maxToImport = contract.QuantityToBuy * exchanges;
        }

        /// <summary>The stand-in splits the modules evenly between import and export.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetTradeEstimateForShipSize(ContractProto contract, int modulesCount, out Quantity maxToImport, out Quantity maxToExport)
        {
            if (m_contractsEstimatesCache.TryGetValue(contract, out Lyst<ContractEstimateData> cached))
            {
                foreach (ContractEstimateData data in cached)
                {
                    if (data.ModulesCount == modulesCount)
                    {
                        maxToImport = data.MaxToImport;
                        maxToExport = data.MaxToExport;
                        return;
                    }
                }
            }
            int importModules = modulesCount / 2;
            GetContractStatsForCapacities(contract, importModules * capacityOf(contract.ProductToBuy),
                (modulesCount - importModules) * capacityOf(contract.ProductToPayWith), out maxToExport, out maxToImport);
            if (!m_contractsEstimatesCache.ContainsKey(contract))
                m_contractsEstimatesCache.Add(contract, new Lyst<ContractEstimateData>());
            m_contractsEstimatesCache[contract].Add(new ContractEstimateData(modulesCount, maxToImport, maxToExport));
        }

        private Quantity capacityOf(ProductProto product)
            => m_modulesCapacities.TryGetValue(product.Type, out Quantity capacity) ? capacity : DEFAULT_MODULE_CAPACITY;
    }
}
