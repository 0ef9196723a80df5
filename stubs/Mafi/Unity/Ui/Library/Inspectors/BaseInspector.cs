// Stand-in for the game's UI (not the game's code): the base of an entity's inspector; panels are added
// one below the other and the inspector shows the entity it was opened on.
using System;
using Mafi.Core.Entities;
using Mafi.Core.Input;
using Mafi.Localization;
using Mafi.Unity.InputControl;
using Mafi.Unity.UiToolkit.Component;
using Mafi.Unity.UiToolkit.Library;

namespace Mafi.Unity.Ui.Library.Inspectors
{
    public abstract class BaseInspector<T> : Column where T : class, IEntity
    {
        protected readonly UiContext Context;
        public readonly Row TopRightButtons = new Row();
        public readonly Row TopLeftDisplays = new Row();
        protected readonly InfoRow Info = new InfoRow();
        /// <summary>The panel with the entity's title and status, at the top.</summary>
        public readonly PanelWithHeader HeaderPanel = new PanelWithHeader();
        /// <summary>The entity's status, shown at the top.</summary>
        protected readonly StatusDisplay Status = new StatusDisplay();
        /// <summary>The alert icons next to the status.</summary>
        protected readonly AlertIndicator AlertIndicator = new AlertIndicator();

        public T Entity { get; private set; }

        protected BaseInspector(UiContext context)
        {
            Context = context;
            Add(HeaderPanel, TopRightButtons, TopLeftDisplays, Status, AlertIndicator, Info);
        }

        /// <summary>Shows the entity: it becomes Entity, then OnActivated runs and every observer reads it.</summary>
        public void Activate(T entity)
        {
            Entity = entity;
            DisplayText = entity.ToString();
            OnActivated();
            SyncAll();
        }

        protected virtual void OnActivated() { }

        /// <summary>Handles the keys held now while the inspector is open; true when it used them.</summary>
        public virtual bool InputUpdate() => false;

        /// <summary>Closes the inspector: OnDeactivated runs.</summary>
        public void Deactivate() => OnDeactivated();

        protected virtual void OnDeactivated() { }

        protected Panel AddPanel(params UiComponent[] children) => (Panel)AddPanel(_ => { }, children);

        /// <summary>The size of the inspector's window (nothing is drawn, so it keeps nothing).</summary>
        protected void WindowSize(Px width, Px height) { }

        /// <summary>Puts the status at the top of the inspector, above its panels.</summary>
        protected void EmbedStatusToTheTop()
        {
            Remove(Status);
            Insert(0, Status);
        }

        /// <summary>A panel of the children, styled by the action.</summary>
        protected Column AddPanel(Action<Column> style, params UiComponent[] children)
        {
            Column panel = new Panel().Add(style);
            panel.Add(children);
            Add(panel);
            return panel;
        }

        /// <summary>A panel with the entity's assigned vehicles of the proto's kind, counted.</summary>
        protected void AddVehicleAssigner<TEntity, TProto>(LocStr title, LocStr assignerTitle, bool showPriority)
            where TEntity : T, Mafi.Core.Vehicles.IEntityAssignedWithVehicles where TProto : Mafi.Core.Entities.Dynamic.DrivingEntityProto
        {
            var count = new Label();
            count.Observe(() => System.Linq.Enumerable.Count(((TEntity)Entity).AllVehicles, v => v.Prototype is TProto)).Do(n => count.Value(n));
            Add(new PanelWithHeader(title).BodyAdd(count));
        }

        /// <summary>The buttons that assign buildings to export to and import from.</summary>
        protected void AddBuildingsAssignerForExportImport(AssignedBuildingsHighlighter highlighter, BuildingsAssigner assigner,
            LocStr exportTooltip, LocStr importTooltip)
        {
            var row = new Row();
            row.Add(new ButtonText(new LocStrFormatted("Export")).Tooltip(exportTooltip), new ButtonText(new LocStrFormatted("Import")).Tooltip(importTooltip));
            Add(row);
        }

        /// <summary>The info line at the top: the tutorials about the entity.</summary>
        public class InfoRow : Row
        {
            public void AddTutorial(Mafi.Core.Ui.NotificationCenter.MessageProto.ID tutorial) => Add(new Label(new LocStrFormatted($"Tutorial: {tutorial}")));
        }

        protected void ScheduleCommand<TCmd>(TCmd cmd) where TCmd : InputCommand => Context.InputScheduler.ScheduleInputCmd(cmd);

        protected PanelWithHeader AddPanelWithHeader(params UiComponent[] children) => AddPanelWithHeader(_ => { }, children);

        protected PanelWithHeader AddPanelWithHeader(Action<Column> style, params UiComponent[] children)
        {
            PanelWithHeader panel = new PanelWithHeader().BodyAdd(style, children);
            Add(panel);
            return panel;
        }

        /// <summary>The panel of the buildings this one exports to and imports from (none are assigned in the stand-in).</summary>
        protected PanelWithHeader AddBuildingsAssignerForExportImport<TEntity>(AssignedBuildingsHighlighter highlighter, BuildingsAssigner assigner,
            LocStr exportTooltip, LocStr importTooltip) where TEntity : class, IEntity
            => AddPanelWithHeader().Title("Assigned buildings".AsLoc(), exportTooltip);

        /// <summary>The panel of the vehicles assigned to the entity (none are in the stand-in).</summary>
        protected PanelWithHeader AddVehicleAssigner<TEntity, TVehicleProto>(LocStr title, LocStr tooltip) where TEntity : class, IEntity
            => AddPanelWithHeader().Title(title, tooltip);
    }
}
