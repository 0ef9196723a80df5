// Stand-in for the game's contracts tab (not the game's code): the ship size picked, and for each
// contract what one ship of that size trades.
using System.Linq;
using Mafi.Core.Economy;
using Mafi.Core.World;
using Mafi.Core.World.Contracts;
using Mafi.Localization;
using Mafi.Unity.Ui.World;
using Mafi.Unity.UiToolkit.Component;
using Mafi.Unity.UiToolkit.Library;

namespace Mafi.Unity.Ui.Trading
{
    public class ContractsTab : Column
    {
        private readonly UiContext m_context;
        private readonly ContractsManager m_contractsManager;
        private readonly Column m_estimates = new Column();
        private int m_shipSize = 4;

        public ContractsTab(UiContext context, ContractsManager contractsManager, SourceProductsAnalyzer sourceProductsAnalyzer,
            MessagesWindow.Controller messagesController, WorldMapWindow.Controller worldMapController)
        {
            m_context = context;
            m_contractsManager = contractsManager;
            var shipSize = new Dropdown<int>((size, index, isSelected) => new Label(new LocStrFormatted($"{size} modules")));
            shipSize.SetOptions(new[] { 2, 4, 6, 8 });
            shipSize.OnValueChanged((size, index) =>
            {
                m_shipSize = size;
                updateEstimates();
            });
            shipSize.Label(new LocStrFormatted("Ship size"));
            Add(shipSize, m_estimates);
            updateEstimates();
        }

        private void updateEstimates()
        {
            m_estimates.Clear();
            foreach (ContractProto contract in m_context.ProtosDb.All<ContractProto>())
            {
                m_contractsManager.GetTradeEstimateForShipSize(contract, m_shipSize, out Quantity maxToImport, out Quantity maxToExport);
                m_estimates.Add(new Label(new LocStrFormatted($"{contract.Id}: {maxToExport} {contract.ProductToPayWith.Id} for {maxToImport} {contract.ProductToBuy.Id}")));
            }
        }
    }
}
