/*
 * Lists every world-map location that holds an entity (mines, villages and anything else) in a
 * scrollable table, with toggles that filter by category, depletion and activity. The constructor
 * builds the filter panel and the list panel, wires every toggle and the Refresh button to
 * RefreshList, and then calls it once so the list is filled when the window opens. RefreshList
 * rebuilds a snapshot of row data from the map manager, applies the toggles, and passes each
 * surviving entry to CreateEntityRow. Each row's locate button hands its location back to the
 * parent world map window and closes this window.
 */
using System;
using Mafi;
using Mafi.Collections;
using Mafi.Core;
using Mafi.Core.Entities;
using Mafi.Core.World;
using Mafi.Core.World.Entities;
using Mafi.Localization;
using Mafi.Unity.Ui.Library;
using Mafi.Unity.UiToolkit;
using Mafi.Unity.UiToolkit.Component;
using Mafi.Unity.UiToolkit.Library;

namespace COIExtended.Core.UserInterface.World;

/// <summary>
/// Window displaying a list of all entities (mines, villages, etc.) on the world map.
/// Allows filtering by type and locating entities on the map.
/// </summary>
public class WorldMapEntityListWindow : Window {
	/// <summary>
	/// Read again on every refresh, so the list shows the map as it is at that moment rather than
	/// when the window was built.
	/// </summary>
	private readonly WorldMapManager m_mapManager;
	private readonly Mafi.Unity.Ui.World.WorldMapWindow m_worldMapWindow;
	
	private readonly ScrollColumn m_entityList;
	private readonly Label m_statusLabel;
	
	private readonly Toggle m_showMinesToggle;
	private readonly Toggle m_showVillagesToggle;
	private readonly Toggle m_showOtherToggle;
	private readonly Toggle m_showDepletedToggle;
	private readonly Toggle m_showActiveOnlyToggle;
	
	/// <summary>
	/// Holds every entity found on the last refresh, including filtered-out ones, so its count is
	/// the total shown in the status label.
	/// </summary>
	private readonly Lyst<WorldMapEntityRowData> m_allEntities = new Lyst<WorldMapEntityRowData>();

	/// <summary>
	/// Represents data associated with a location row in the list.
	/// </summary>
	private class WorldMapEntityRowData {
		public WorldMapLocation Location { get; set; }
		public WorldMapEntity Entity { get; set; }
		public string Name { get; set; }
		public string TypeName { get; set; }
		public EntityType EntityType { get; set; }
		public string IconPath { get; set; }
		public string StatusText { get; set; }
		public bool IsDepleted { get; set; }
		public bool IsActive { get; set; }
		public Vector2i Position { get; set; }
	}

	/// <summary>
	/// Each value is tied to exactly one category toggle in RefreshList.
	/// </summary>
	private enum EntityType {
		Mine,
		Village,
		Other
	}

	public WorldMapEntityListWindow(WorldMapManager mapManager, Mafi.Unity.Ui.World.WorldMapWindow worldMapWindow)
		: base(TranslationExtensions.AsLoc("World Entities"), false) {
		m_mapManager = mapManager;
		m_worldMapWindow = worldMapWindow;
		
		WindowSize(Px.Auto, 650.px());
		MakeMovable();

		// Mines, Villages, Other and Show Depleted start on and Active Only starts off, so the
		// first list shows everything. Any toggle change rebuilds the whole list, not just its
		// visibility.
		m_showMinesToggle = new Toggle(true).Label(TranslationExtensions.AsLoc("Mines")).Value(true);
		m_showMinesToggle.OnValueChanged(_ => RefreshList());
		m_showVillagesToggle = new Toggle(true).Label(TranslationExtensions.AsLoc("Villages")).Value(true);
		m_showVillagesToggle.OnValueChanged(_ => RefreshList());
		m_showOtherToggle = new Toggle(true).Label(TranslationExtensions.AsLoc("Other")).Value(true);
		m_showOtherToggle.OnValueChanged(_ => RefreshList());
		m_showDepletedToggle = new Toggle(true).Label(TranslationExtensions.AsLoc("Show Depleted")).Value(true);
		m_showDepletedToggle.OnValueChanged(_ => RefreshList());
		m_showActiveOnlyToggle = new Toggle(true).Label(TranslationExtensions.AsLoc("Active Only")).Value(false);
		m_showActiveOnlyToggle.OnValueChanged(_ => RefreshList());

		Row filterRow = new Row(4.pt())
			.AlignItemsCenter()
			.Wrap(true)
			.Add(new Label(TranslationExtensions.AsLoc("Filters:")).FontBold())
			.Add(m_showMinesToggle)
			.Add(m_showVillagesToggle)
			.Add(m_showOtherToggle)
			.Add(new VerticalDivider())
			.Add(m_showDepletedToggle)
			.Add(m_showActiveOnlyToggle);

		PanelWithHeader filterPanel = new PanelWithHeader(TranslationExtensions.AsLoc("Filters"));
		filterPanel.BodyAdd(filterRow);
		filterPanel.FlexShrink(0.0f);

		m_statusLabel = new Label(TranslationExtensions.AsLoc("Loading..."));
		m_statusLabel.FontSize(11);
		ButtonText refreshButton = new ButtonText(TranslationExtensions.AsLoc("Refresh"), RefreshList);
		refreshButton.Compact();

		Row entityListPanelHeader = new Row(4.pt())
			.AlignItemsCenter()
			.Add(m_statusLabel)
			.Add(refreshButton)
			.AbsolutePosition(null, 8.px(), null, null, false);

		PanelWithHeader entityListPanel = new PanelWithHeader(TranslationExtensions.AsLoc("Entities"));
		entityListPanel.Fill();
		entityListPanel.BodyAdd(
			new Row(2.pt()).AlignItemsCenter().Padding(4.pt())
				.Add(new Label(TranslationExtensions.AsLoc("")).Width(36.px()))
				.Add(new Label(TranslationExtensions.AsLoc("Name")).FontBold().Width(140.px()))
				.Add(new Label(TranslationExtensions.AsLoc("Type")).FontBold().Width(70.px()))
				.Add(new Label(TranslationExtensions.AsLoc("Status")).FontBold().Width(90.px()))
				.Add(new Label(TranslationExtensions.AsLoc("Position")).FontBold().Width(80.px()))
				.Add(new Label(TranslationExtensions.AsLoc("")).Width(36.px())),
			new HorizontalDivider(),
			m_entityList = new ScrollColumn().Fill().Class(Cls.listGroup));
		entityListPanel.Header.Add(entityListPanelHeader);

		Body.Add(new Column(4.pt())
			.Fill()
			.AlignItemsStretch()
			.Add(filterPanel)
			.Add(entityListPanel));

		// Must run after every toggle, m_statusLabel and m_entityList are assigned, because
		// RefreshList reads all of them.
		RefreshList();
	}

	private void RefreshList() {
		// Clearing both first keeps repeated refreshes from duplicating rows.
		m_allEntities.Clear();
		m_entityList.Clear();

		// First: Collect all entities and prepare their data
		foreach (WorldMapLocation location in m_mapManager.Map.Locations) {
			// Locations without an entity are skipped and not counted in the total.
			if (!location.Entity.HasValue) {
				continue;
			}
			
			IWorldMapEntity entity = location.Entity.Value;
			var rowData = new WorldMapEntityRowData {
				Location = location,
				Entity = (WorldMapEntity)entity,
				Name = entity.GetTitle(),
				Position = location.Position
			};

			if (entity is WorldMapMine mine) {
				rowData.EntityType = EntityType.Mine;
				rowData.TypeName = "Mine";
				rowData.IconPath = mine.Prototype.Graphics.IconPath;
				
				// Depleted only when a quantity is known and not positive; a missing quantity
				// means unlimited and never depleted. For example a quantity of 0 gives
				// "Depleted", 500 gives "500", and none gives "Unlimited".
				rowData.IsDepleted = mine.QuantityAvailable.HasValue && mine.QuantityAvailable.Value.IsNotPositive;
				// Only a mine in the Exploiting state counts as active, so the Active Only filter
				// hides mines in any other state.
				rowData.IsActive = mine.CurrentState == WorldMapMine.State.Exploiting;
				
				if (mine.QuantityAvailable.HasValue) {
					rowData.StatusText = rowData.IsDepleted
						? "Depleted"
						: $"{mine.QuantityAvailable.Value}";
				} else {
					rowData.StatusText = "Unlimited";
				}
			} else if (entity is WorldMapVillage village) {
				rowData.EntityType = EntityType.Village;
				rowData.TypeName = "Village";
				rowData.IconPath = village.Prototype.Graphics.IconPath;
				// Villages are never depleted and always active, so neither Show Depleted nor
				// Active Only can hide them.
				rowData.IsDepleted = false;
				rowData.IsActive = true;
				rowData.StatusText = $"Rep: {village.Reputation}";
			} else {
				rowData.EntityType = EntityType.Other;
				rowData.TypeName = "Other";
				rowData.IconPath = "Assets/Unity/UserInterface/WorldMap/UnknownLocation256.png";
				rowData.IsDepleted = false;
				// Other entities count as active only when enabled.
				rowData.IsActive = entity.IsEnabled;
				rowData.StatusText = entity.IsEnabled ? "Active" : "Inactive";
			}

			m_allEntities.Add(rowData);
		}

		// Second: Apply filters and display matching entities
		int displayed = 0;
		int total = m_allEntities.Count;

		// Category is checked first, then depletion, then activity. For example, a depleted mine
		// that is not exploiting stays hidden with Show Depleted on if Active Only is also on.
		foreach (var entityData in m_allEntities) {
			// Filter by category
			if (entityData.EntityType == EntityType.Mine && !m_showMinesToggle.GetValue()) continue;
			if (entityData.EntityType == EntityType.Village && !m_showVillagesToggle.GetValue()) continue;
			if (entityData.EntityType == EntityType.Other && !m_showOtherToggle.GetValue()) continue;

			// Filter depleted and active state
			if (entityData.IsDepleted && !m_showDepletedToggle.GetValue()) continue;
			if (m_showActiveOnlyToggle.GetValue() && !entityData.IsActive) continue;

			// Create and add row
			m_entityList.Add(CreateEntityRow(entityData));
			displayed++;
		}

		// Shows shown versus collected entities, e.g. "12 / 30" when filters hide 18 of 30.
		m_statusLabel.Value($"{displayed} / {total}".AsLoc());
	}

	private Row CreateEntityRow(WorldMapEntityRowData data) {
		Row row = new Row(2.pt())
			.AlignItemsCenter()
			.Padding(4.pt())
			.Class(Cls.group);

		// Background by state: depleted first, otherwise inactive
		if (data.IsDepleted) {
			// Depletion wins over inactivity, so a depleted mine that is also not exploiting gets
			// only this background.
			row.Background(new ColorRgba(0x69696930u));
		} else if (!data.IsActive) {
			row.Background(new ColorRgba(0xFFFF0015u));
		}

		// 1. Icon column with width 36px
		Icon entityIcon = new Icon(data.IconPath).Size(28.px());
		// Depleted rows dim both the icon and the name with the same colour.
		if (data.IsDepleted) {
			// Dimmed colour for depleted entities
			entityIcon.Color(new ColorRgba(0x808080FFu));
		}
		row.Add(entityIcon.Width(36.px()));

		// 2. Entity Name column: width 140px
		Label nameLabel = new Label(data.Name.AsLoc()).FontSize(12).Width(140.px());
		if (data.IsDepleted) nameLabel.Color(new ColorRgba(0x808080FFu));
		row.Add(nameLabel);

		// 3. Entity Type column: width 70px
		row.Add(new Label(data.TypeName.AsLoc()).FontSize(11).Width(70.px()));

		// 4. Status column: width 90px
		Label statusLabel = new Label(data.StatusText.AsLoc()).FontSize(11).Width(90.px());
		// The status text is coloured for depleted or active entries; inactive ones keep the
		// default colour.
		if (data.IsDepleted) statusLabel.Color(new ColorRgba(0xCD5C5CFFu));
		else if (data.IsActive) statusLabel.Color(new ColorRgba(0x32CD32FFu)); // Lime green
		row.Add(statusLabel);

		// 5. Position column: width 80px
		row.Add(new Label($"({data.Position.X}, {data.Position.Y})".AsLoc()).FontSize(10).Width(80.px()));

		// 6. Action button (Locate & Close)
		ButtonIcon locateButton = new ButtonIcon(Button.IconOnly, "Assets/Unity/UserInterface/General/GoTo.svg")
			.Tooltip("Locate on map".AsLoc())
			.OnClick(() => OnLocateEntity(data));
		// The click handler captures this row's data object, so it selects exactly the location
		// the row was built from.
		row.Add(locateButton.Width(36.px()));

		return row;
	}

	private void OnLocateEntity(WorldMapEntityRowData data) {
		// Selects this location on the parent world map and closes this window
		m_worldMapWindow.SelectLocation(data.Location);
		Close();
	}
}
