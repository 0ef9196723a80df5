/*
 * Adds a toolbar tool that, while active, lets the player click a transport and highlights the
 * whole network of belts, connectors and attached buildings joined to it. Activate and Deactivate
 * toggle m_isActive and forward to TransportFlowRenderer, and InputUpdate only reacts while that
 * flag is set. A left-click runs SelectTransport, which walks the network through connected
 * IoPorts, colours each entity by role and passes the three result sets to the renderer. Every
 * highlight id is kept in m_activeHighlights so ClearAllHighlights can remove them before a new
 * selection or on exit.
 */
using System;
using Mafi;
using Mafi.Collections;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Entities;
using Mafi.Core.Entities.Static;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Factory.Lifts;
using Mafi.Core.Factory.Sorters;
using Mafi.Core.Factory.Transports;
using Mafi.Core.Factory.Zippers;
using Mafi.Core.Game;
using Mafi.Core.Ports.Io;
using Mafi.Core.Prototypes;
using Mafi.Localization;
using Mafi.Unity;
using Mafi.Unity.Entities;
using Mafi.Unity.InputControl;
using Mafi.Unity.Ui.Hud;
using Mafi.Unity.UiStatic.Toolbar;
using UnityEngine;
using UnityEngine.EventSystems;

namespace COIExtended.Core.Overviews.FlowVisualizer {
    [GlobalDependency(RegistrationMode.AsSelf, false, false)]
    public class FlowViewController : IToolbarItemController, IUnityInputController
    {
        private readonly TransportFlowRenderer m_flowRenderer;
        private readonly IUnityInputMgr m_inputMgr;
        private readonly ShortcutsManager m_shortcutsManager;
        private readonly CursorPickingManager m_cursorPicker;
        private readonly EntitiesRenderingManager m_entitiesRenderer;
        /// <summary>
        /// Ids returned by AddHighlight; they are the only handle for removing highlights later, so
        /// each one added must be recorded here.
        /// </summary>
        private readonly Lyst<ulong> m_activeHighlights;
        
        private bool m_isActive;
        /// <summary>
        /// Whether a network is currently selected; InputUpdate uses it to decide if a right-click
        /// clears the selection or closes the tool.
        /// </summary>
        private Option<IEntity> m_selectedEntity;
        private static readonly ColorRgba COLOR_TRANSPORT = new ColorRgba(100, 180, 255, 180);
        private static readonly ColorRgba COLOR_CONNECTOR = new ColorRgba(255, 200, 100, 180);
        private static readonly ColorRgba COLOR_ENDPOINT = new ColorRgba(100, 255, 150, 200);

        public ControllerConfig Config => ControllerConfig.Tool;
        public bool IsVisible => true;
        public bool DeactivateShortcutsIfNotVisible => false;
        public event Action<IToolbarItemController>? VisibilityChanged;

        public FlowViewController(
            TransportFlowRenderer flowRenderer,
            IUnityInputMgr inputMgr,
            ShortcutsManager shortcutsManager,
            CursorPickingManager cursorPicker,
            EntitiesRenderingManager entitiesRenderer,
            ToolbarHud toolbar)
        {
            m_flowRenderer = flowRenderer;
            m_inputMgr = inputMgr;
            m_shortcutsManager = shortcutsManager;
            m_cursorPicker = cursorPicker;
            m_entitiesRenderer = entitiesRenderer;
            m_activeHighlights = new Lyst<ulong>();
            
            KeyBindings flowKeyBinding = KeyBindings.FromPrimaryKeys(
                KbCategory.Sandbox,
                ShortcutMode.Default,
                KeyCode.LeftControl,
                KeyCode.T);
            
            // Registers this controller as a toolbar tool; the lambda supplies the Ctrl+T binding
            // built above.
            toolbar.AddToolButton(
                TranslationExtensions.AsLoc("Transport Flow Overview"),
                this,
                "Assets/Unity/UserInterface/Toolbar/Transports.svg",
                2100f,
                _ => flowKeyBinding);
        }

        public void Activate()
        {
            // The guard makes repeated Activate calls no-ops, so the renderer is not activated
            // twice and the current state is not cleared again.
            if (m_isActive) return;
            
            m_isActive = true;
            ClearSelection();
            m_flowRenderer.Activate();
            Log.Info("[COIExtended] FlowViewController: Activated");
        }

        public void Deactivate()
        {
            if (!m_isActive) return;
            
            m_isActive = false;
            ClearSelection();
            m_flowRenderer.Deactivate();
            Log.Info("[COIExtended] FlowViewController: Deactivated");
        }

        /// <summary>
        /// Returns true only when a click was consumed, so unhandled input is left to others.
        /// </summary>
        public bool InputUpdate()
        {
            if (!m_isActive)
                return false;

            // Right-click to clear/exit
            if (m_shortcutsManager.IsSecondaryActionUp)
            {
                // Right-click works in two stages: with a selection it clears the highlights and
                // the renderer's network, and only a second right-click deactivates the tool.
                if (m_selectedEntity.HasValue)
                {
                    ClearSelection();
                    m_flowRenderer.SetSelectedNetwork(null, null, null);
                    return true;
                }
                m_inputMgr.DeactivateController(this);
                return true;
            }

            // Left-click to select transport
            if (m_shortcutsManager.IsPrimaryActionUp &&
                !EventSystem.current.IsPointerOverGameObject())
            {
                // Clicks over UI elements are ignored by the check above. Only transports are
                // picked; clicking elsewhere clears an existing selection, or returns false if
                // nothing was selected.
                Option<Transport> hit = m_cursorPicker.PickEntity<Transport>();
                if (hit.HasValue)
                {
                    SelectTransport(hit.Value);
                    return true;
                }
                else if (m_selectedEntity.HasValue)
                {
                    ClearSelection();
                    m_flowRenderer.SetSelectedNetwork(null, null, null);
                    return true;
                }
            }

            return false;
        }

        private void SelectTransport(Transport transport)
        {
            // Old highlights are removed first, so picking another belt replaces the highlighting
            // instead of stacking colours on top of it.
            ClearAllHighlights();
            m_selectedEntity = transport.SomeOption<IEntity>();
            
            var transports = new Set<Transport>();
            var connectors = new Set<IEntity>();
            var endpoints = new Set<IEntity>();
            
            // The sets are filled in place by the trace, and being sets they hold each entity once
            // even if it is reached by several ports.
            TraceFullNetwork(transport, transports, connectors, endpoints);
            
            // Highlight transports (blue)
            foreach (var t in transports)
            {
                ulong highlightId = m_entitiesRenderer.AddHighlight(t, COLOR_TRANSPORT);
                m_activeHighlights.Add(highlightId);
            }
            
            // Highlight connectors (orange) - only IRenderedEntity
            foreach (var conn in connectors)
            {
                // Connectors and endpoints that are not IRenderedEntity get no highlight, but they
                // stay in the sets passed to the renderer and in the logged counts.
                if (conn is IRenderedEntity rendered)
                {
                    ulong highlightId = m_entitiesRenderer.AddHighlight(rendered, COLOR_CONNECTOR);
                    m_activeHighlights.Add(highlightId);
                }
            }
            
            // Highlight endpoints (green) - only IRenderedEntity
            foreach (var ep in endpoints)
            {
                if (ep is IRenderedEntity rendered)
                {
                    ulong highlightId = m_entitiesRenderer.AddHighlight(rendered, COLOR_ENDPOINT);
                    m_activeHighlights.Add(highlightId);
                }
            }
            
            // Also set the flow network
            m_flowRenderer.SetSelectedNetwork(transports, connectors, endpoints);
            
            Log.Info($"[COIExtended] FlowViewController: Selected network with {transports.Count} transports, {connectors.Count} connectors, {endpoints.Count} endpoints");
        }

        private void TraceFullNetwork(
            Transport startTransport, 
            Set<Transport> transports, 
            Set<IEntity> connectors, 
            Set<IEntity> endpoints)
        {
            // Iterative depth-first walk using the list as a stack. The visited set stops cycles,
            // e.g. belt A to zipper to belt B and back to A, from looping forever.
            var visited = new Set<IEntity>();
            var toProcess = new Lyst<IEntity> { startTransport };

            while (toProcess.Count > 0)
            {
                IEntity entity = toProcess.PopLast();
                
                if (!visited.Add(entity))
                    continue;

                // Anything else popped here, such as a building reached through a connector's
                // port, is marked visited and otherwise ignored.
                if (entity is Transport t)
                {
                    transports.Add(t);
                    ProcessTransportPorts(t, toProcess, connectors, endpoints);
                }
                else if (IsConnectorEntity(entity))
                {
                    connectors.Add(entity);
                    ProcessConnectorPorts(entity, toProcess);
                }
            }
        }

        private void ProcessTransportPorts(
            Transport transport, 
            Lyst<IEntity> toProcess, 
            Set<IEntity> connectors,
            Set<IEntity> endpoints)
        {
            // Neighbouring transports and connectors are queued for expansion, while other static
            // entities are recorded as endpoints straight away and never expanded, so the walk
            // stops at buildings.
            foreach (IoPort port in transport.Ports)
            {
                if (!port.IsConnected) continue;
                
                // ConnectedPort is read only after IsConnected has been checked above.
                IoPort connectedPort = port.ConnectedPort.Value;
                IEntity connectedEntity = connectedPort.OwnerEntity;
                
                if (connectedEntity is Transport tr)
                {
                    toProcess.Add(tr);
                }
                else if (IsConnectorEntity(connectedEntity))
                {
                    toProcess.Add(connectedEntity);
                }
                else if (connectedEntity is IStaticEntity)
                {
                    endpoints.Add(connectedEntity);
                }
            }
        }

        private void ProcessConnectorPorts(IEntity connector, Lyst<IEntity> toProcess)
        {
            // A connector with no ports found yields an empty array and simply adds no neighbours.
            var ports = GetPortsFromEntity(connector);
            foreach (IoPort port in ports)
            {
                if (!port.IsConnected) continue;
                
                IoPort connectedPort = port.ConnectedPort.Value;
                IEntity connectedEntity = connectedPort.OwnerEntity;
                // Neighbours are queued without classification; TraceFullNetwork sorts them into
                // transports, connectors or ignored entities when they are popped.
                toProcess.Add(connectedEntity);
            }
        }

        private bool IsConnectorEntity(IEntity entity)
        {
            // SmartZipper is matched by its exact runtime type name, since no type of that name is
            // referenced here.
            string typeName = entity.GetType().Name;
            if (typeName == "SmartZipper")
                return true;
                
            return entity is MiniZipper || entity is Zipper || 
                   entity is Sorter || entity is Lift;
        }

        private ImmutableArray<IoPort> GetPortsFromEntity(IEntity entity)
        {
            if (entity is MiniZipper mz) return mz.Ports;
            if (entity is Zipper z) return z.Ports;
            if (entity is Sorter s) return s.Ports;
            if (entity is Lift l) return l.Ports;
            
            // For any other connector, such as SmartZipper, the Ports property is read by
            // reflection; any exception gives an empty array, so that entity adds no neighbours.
            try
            {
                return entity.GetPrivateProperty<ImmutableArray<IoPort>>("Ports");
            }
            catch
            {
                return ImmutableArray<IoPort>.Empty;
            }
        }

        private void ClearSelection()
        {
            ClearAllHighlights();
            // Only local state is reset here. The renderer's selected network is cleared
            // separately by the InputUpdate callers, or through its own Activate and Deactivate.
            m_selectedEntity = Option<IEntity>.None;
        }

        private void ClearAllHighlights()
        {
            // Each recorded highlight is removed and the list then emptied, so no id is removed
            // twice on a later clear.
            foreach (ulong highlightId in m_activeHighlights)
            {
                m_entitiesRenderer.RemoveHighlight(highlightId);
            }
            m_activeHighlights.Clear();
        }
    }
}
