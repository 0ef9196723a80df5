// Stand-in for the game's statistics window (not the game's code): the page it was last opened on.
using Mafi.Core.Products;
using Mafi.Localization;
using Mafi.Unity.InputControl;
using Mafi.Unity.UiToolkit.Library;

namespace Mafi.Unity.Ui.Statistics
{
    public class StatisticsWindow : Window
    {
        public class Controller : WindowController<StatisticsWindow>
        {
            public string PageShown { get; private set; }

            public Controller(ControllerContext controllerContext) : base(controllerContext) { }

            public void OpenAndShowMaintenanceStats(Option<ProductProto> product)
            {
                PageShown = "Maintenance" + (product.HasValue ? $" of {product.Value.Id}" : "");
                ActivateSelf();
            }
        }

        public StatisticsWindow() : base(new LocStrFormatted("Statistics")) { }
    }
}
