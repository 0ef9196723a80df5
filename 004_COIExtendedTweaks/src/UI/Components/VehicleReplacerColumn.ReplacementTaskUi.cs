using Mafi;
using Mafi.Localization;
using Mafi.Unity.Ui;
using Mafi.Unity.Ui.Library;
using Mafi.Unity.UiToolkit.Component;
using Mafi.Unity.UiToolkit.Library;

namespace COIExtended.Tweaks.UI.Components
{
    public partial class VehicleReplacerColumn
    {
        public partial class ReplacementTaskUi
        {
            /// <summary>
            /// One task row: current and replacement vehicle, zone, depot, assignee, replacements
            /// done out of the limit, and whether the task still runs. Value(task) fills it.
            /// </summary>
            public ReplacementTaskUi(UiContext context) : base(2.pt())
            {
                m_currentIcon = new VehicleIcon().Size(30.px());
                m_replacementIcon = new VehicleIcon().Size(30.px());
                m_zoneBadge = new ZoneBadgeCompact();
                m_depotLabel = new Label();
                m_assigneeLabel = new Label();
                replacementsDone = new Display();
                m_limitLabel = new Label();
                status = new StatusDisplay();
                Add(m_currentIcon,
                    new Icon("Assets/Unity/UserInterface/General/Transform128.png").Small(),
                    m_replacementIcon,
                    m_zoneBadge,
                    m_depotLabel,
                    m_assigneeLabel,
                    replacementsDone,
                    m_limitLabel,
                    status);
                // Observed on the row, so a cached row shows the task it was last given.
                this.Observe(() => Task?.ReplacedCount ?? 0)
                    .Do(count => replacementsDone.Value(count));
                this.Observe(() => Task?.IsCompleted ?? false)
                    .Do(completed => status.Value((completed ? "Completed" : "In progress").AsLoc()));
            }
        }
    }
}
