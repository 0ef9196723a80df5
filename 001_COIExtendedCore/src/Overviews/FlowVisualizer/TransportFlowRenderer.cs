/*
 * Draws an overlay of colored arrows along built transports to show the direction products move.
 * Activate lazily loads the arrow mesh and a material, choosing between a custom shader fed by
 * three compute buffers and plain matrix instancing, then fills m_instances with one entry per
 * arrow. SetSelectedNetwork narrows the arrows to a chosen set of transports and rebuilds while
 * active. On every render update the instance list is drawn through the chosen path; Deactivate
 * empties it so nothing is drawn, and Dispose frees the GPU buffers and the material this class
 * created.
 */
using System;
using Mafi;
using Mafi.Collections;
using Mafi.Core;
using Mafi.Core.Entities;
using Mafi.Core.Factory.Transports;
using Mafi.Core.GameLoop;
using Mafi.Core.Products;
using Mafi.Core.Terrain;
using Mafi.Unity;
using UnityEngine;

namespace COIExtended.Core.Overviews.FlowVisualizer
{
    [GlobalDependency(RegistrationMode.AsEverything)]
    public sealed class TransportFlowRenderer : IDisposable
    {
        private readonly TransportsManager m_transportsManager;
        private readonly ProductsSlimIdManager m_productsSlimIdManager;
        private readonly IGameLoopEvents m_gameLoopEvents;
        private readonly AssetsDb m_assetsDb;
        private readonly TerrainManager m_terrainManager;

        private Mesh m_arrowMesh;
        private Material m_arrowMaterial;
        private ComputeBuffer m_positionBuffer;
        private ComputeBuffer m_rotationBuffer;
        private ComputeBuffer m_colorBuffer;
        /// <summary>
        /// Fixes the render path once initialized: compute buffers with procedural drawing when
        /// true, matrix batches when false.
        /// </summary>
        private bool m_useCustomShader;

        /// <summary>
        /// Flat list of all arrows; each transport's arrows sit in one contiguous run, in build
        /// order.
        /// </summary>
        private readonly Lyst<ArrowInstanceData> m_instances;
        /// <summary>
        /// CPU staging arrays for the compute buffers, each m_bufferSize long; only the first
        /// m_instances.Count entries are uploaded.
        /// </summary>
        private Vector4[] m_positionData;
        private Vector4[] m_rotationData;
        private Vector4[] m_colorData;
        private int m_bufferSize;
        /// <summary>
        /// Set when m_instances is rebuilt or the buffers are reallocated and cleared after the
        /// compute buffer upload, so unchanged arrows are not uploaded again each frame; the matrix
        /// path does not read it.
        /// </summary>
        private bool m_buffersDirty;

        /// <summary>
        /// Slice of m_instances for each transport that received at least one arrow.
        /// </summary>
        private readonly Dict<Transport, TransportArrowRange> m_transportRanges;

        private Set<Transport> m_selectedTransports;
        private Set<IEntity> m_selectedConnectors;
        private Set<IEntity> m_selectedEndpoints;
        /// <summary>
        /// True only while a non-empty transport set is selected, in which case
        /// m_selectedTransports is non-null.
        /// </summary>
        private bool m_hasSelection;

        private bool m_isActive;
        /// <summary>
        /// Set at the start of EnsureInitialized, so initialization runs at most once even if the
        /// asset lookup finds nothing.
        /// </summary>
        private bool m_isInitialized;
        private Bounds m_renderBounds;

        /// <summary>
        /// One reusable array of MAX_BATCH_SIZE matrices, allocated only on the matrix path.
        /// </summary>
        private Matrix4x4[] m_matrices;
        private MaterialPropertyBlock m_propertyBlock;

        private const float ARROW_HEIGHT_OFFSET = 0.35f;
        private const float ARROW_SCALE = 1.0f;
        private const int INITIAL_BUFFER_SIZE = 1024;
        /// <summary>
        /// Graphics.DrawMeshInstanced accepts at most 1023 instances per call, so larger arrow
        /// counts are split into batches of this size.
        /// </summary>
        private const int MAX_BATCH_SIZE = 1023;

        /// <summary>
        /// Aims for one arrow per 8 units of path length, clamped to between 1 and 50 per
        /// transport.
        /// </summary>
        private const float TARGET_ARROW_SPACING = 8f;
        private const int MIN_ARROWS_PER_TRANSPORT = 1;
        private const int MAX_ARROWS_PER_TRANSPORT = 50;

        private static readonly Color SELECTED_COLOR = ColorRgba.CornflowerBlue.ToColor();
        private static readonly Color CONNECTED_COLOR = ColorRgba.Green.ToColor();
        private static readonly Color DISCONNECTED_COLOR = ColorRgba.Red.ToColor();

        /// <summary>
        /// Applied after LookRotation to turn the arrow mesh 90 degrees about the vertical axis
        /// relative to the travel direction.
        /// </summary>
        private static readonly Quaternion ARROW_ROTATION_CORRECTION = Quaternion.Euler(0, 90f, 0);

        private struct ArrowInstanceData
        {
            public Vector3 Position;
            /// <summary>
            /// Uniform scale; the compute path packs it into the w component of the position
            /// vector.
            /// </summary>
            public float Scale;
            public Quaternion Rotation;
            public Color Color;
        }

        private struct TransportArrowRange
        {
            public int FirstInstanceIndex;
            public int Count;
        }

        /// <summary>
        /// Only stores dependencies and subscribes to render updates; no assets or GPU resources
        /// are created until Activate.
        /// </summary>
        public TransportFlowRenderer(
            TransportsManager transportsManager,
            ProductsSlimIdManager productsSlimIdManager,
            IGameLoopEvents gameLoopEvents,
            AssetsDb assetsDb,
            TerrainManager terrainManager)
        {
            m_transportsManager = transportsManager;
            m_productsSlimIdManager = productsSlimIdManager;
            m_gameLoopEvents = gameLoopEvents;
            m_assetsDb = assetsDb;
            m_terrainManager = terrainManager;

            m_instances = new Lyst<ArrowInstanceData>();
            m_transportRanges = new Dict<Transport, TransportArrowRange>();
            m_propertyBlock = new MaterialPropertyBlock();

            m_gameLoopEvents.RenderUpdate.AddNonSaveable(this, RenderUpdate);
        }

        private void EnsureInitialized()
        {
            if (m_isInitialized) return;
            m_isInitialized = true;

            Log.Info("[COIExtended] FlowView: Starting initialization...");

            // The mesh comes from the port arrow prefab; that prefab's material is used only as a
            // texture source in the fallback below.
            var meshAndMat = m_assetsDb.GetMeshAndMaterialFromAsset(
                "Assets/Base/Transports/Arrows/PortArrow.prefab"
            );
            
            m_arrowMesh = meshAndMat.Key;

            Material loadedMaterial = FindMaterialInLoadedAssets();
            
            if (loadedMaterial != null && loadedMaterial.shader != null)
            {
                string shaderName = loadedMaterial.shader.name;
                Log.Info($"[COIExtended] FlowView: Loaded material with shader: {shaderName}");

                // A shader whose name contains Error is rejected, leaving m_arrowMaterial null so
                // the Standard fallback below is used.
                if (!shaderName.Contains("Error") && !shaderName.Contains("Hidden/InternalError"))
                {
                    // A copy is made so binding buffers and enabling instancing change only this
                    // renderer's material, which Dispose later destroys.
                    m_arrowMaterial = UnityEngine.Object.Instantiate(loadedMaterial);
                    m_arrowMaterial.name = "TransportFlowArrow_Instance";
                    
                    m_useCustomShader = shaderName.Contains("TransportFlowArrow");
                    
                    if (m_useCustomShader)
                    {
                        Log.Info("[COIExtended] FlowView: Using custom shader with compute buffers");
                        // The buffers must exist before SetBuffer can bind them to the material.
                        InitializeBuffers(INITIAL_BUFFER_SIZE);
                        m_arrowMaterial.SetBuffer("_PositionBuffer", m_positionBuffer);
                        m_arrowMaterial.SetBuffer("_RotationBuffer", m_rotationBuffer);
                        m_arrowMaterial.SetBuffer("_ColorBuffer", m_colorBuffer);
                    }
                    else
                    {
                        Log.Info("[COIExtended] FlowView: Using matrix-based instancing");
                        m_matrices = new Matrix4x4[MAX_BATCH_SIZE];
                    }
                }
            }

            // Reached when no matching material was found or its shader was rejected; this
            // fallback always uses matrix instancing.
            if (m_arrowMaterial == null)
            {
                Log.Warning("[COIExtended] FlowView: Using fallback Standard shader");
                m_arrowMaterial = new Material(Shader.Find("Standard"));
                m_useCustomShader = false;
                m_matrices = new Matrix4x4[MAX_BATCH_SIZE];

                // Borrows the prefab material's main texture when it has one.
                if (meshAndMat.Value != null && meshAndMat.Value.HasProperty("_MainTex"))
                {
                    var texture = meshAndMat.Value.GetTexture("_MainTex");
                    if (texture != null)
                    {
                        m_arrowMaterial.SetTexture("_MainTex", texture);
                    }
                }
            }

            // Instancing must be enabled on the material for the instanced draw calls.
            m_arrowMaterial.enableInstancing = true;
            UpdateRenderBounds();

            Log.Info($"[COIExtended] FlowView: Initialized - shader: '{m_arrowMaterial.shader.name}', useCustomShader: {m_useCustomShader}");
        }

        /// <summary>
        /// Scans loaded asset keys case-insensitively for a .mat entry containing any search term
        /// and returns the first one that is a Material, in the dictionary's enumeration order.
        /// Returns null when nothing matches or the scan throws, which sends EnsureInitialized to
        /// its fallback.
        /// </summary>
        private Material FindMaterialInLoadedAssets()
        {
            try
            {
                var loadedAssets = m_assetsDb.LoadedAssets;
                string[] searchTerms = { "transportflowarrow", "flowarrow", "flowmaterial" };
                
                foreach (var kvp in loadedAssets)
                {
                    string lowerKey = kvp.Key.ToLowerInvariant();
                    
                    if (!lowerKey.EndsWith(".mat")) continue;
                    
                    foreach (var term in searchTerms)
                    {
                        if (lowerKey.Contains(term))
                        {
                            if (kvp.Value is Material mat)
                            {
                                Log.Info($"[COIExtended] FlowView: Found material: {mat.name}");
                                return mat;
                            }
                        }
                    }
                }
                
                return null;
            }
            catch (Exception e)
            {
                Log.Error($"[COIExtended] FlowView: Error searching loaded assets: {e}");
                return null;
            }
        }

        /// <summary>
        /// Releases any old buffers first, then allocates CPU arrays and GPU buffers of the same
        /// size; the 16-byte stride holds one Vector4 per element.
        /// </summary>
        private void InitializeBuffers(int size)
        {
            ReleaseBuffers();

            m_bufferSize = size;
            m_positionData = new Vector4[size];
            m_rotationData = new Vector4[size];
            m_colorData = new Vector4[size];

            m_positionBuffer = new ComputeBuffer(size, sizeof(float) * 4);
            m_rotationBuffer = new ComputeBuffer(size, sizeof(float) * 4);
            m_colorBuffer = new ComputeBuffer(size, sizeof(float) * 4);
        }

        /// <summary>
        /// Null checks plus nulling out let this be called repeatedly, as both InitializeBuffers
        /// and Dispose do.
        /// </summary>
        private void ReleaseBuffers()
        {
            if (m_positionBuffer != null)
            {
                m_positionBuffer.Release();
                m_positionBuffer = null;
            }
            if (m_rotationBuffer != null)
            {
                m_rotationBuffer.Release();
                m_rotationBuffer = null;
            }
            if (m_colorBuffer != null)
            {
                m_colorBuffer.Release();
                m_colorBuffer = null;
            }
        }

        /// <summary>
        /// Culling bounds covering the map: with a terrain width of 512 the box spans 0 to 1024 on
        /// x, and vertically it spans -100 to 200 around a center of 50.
        /// </summary>
        private void UpdateRenderBounds()
        {
            float mapWidth = m_terrainManager.TerrainWidth * 2f;
            float mapHeight = m_terrainManager.TerrainHeight * 2f;
            Vector3 size = new Vector3(mapWidth, 300f, mapHeight);
            Vector3 center = new Vector3(mapWidth * 0.5f, 50f, mapHeight * 0.5f);
            m_renderBounds = new Bounds(center, size);
        }

        /// <summary>
        /// Any previous selection is cleared on activation, so a selection set while inactive is
        /// discarded.
        /// </summary>
        public void Activate()
        {
            if (m_isActive) return;
            EnsureInitialized();

            if (m_arrowMaterial == null)
            {
                Log.Error("[COIExtended] FlowView: Cannot activate - initialization failed");
                return;
            }

            m_isActive = true;
            m_hasSelection = false;
            m_selectedTransports = null;
            m_selectedConnectors = null;
            m_selectedEndpoints = null;

            Log.Info("[COIExtended] FlowView: Activating");
            RebuildAllInstances();
        }

        /// <summary>
        /// Emptying m_instances is what stops drawing; the GPU buffers and material stay allocated
        /// for the next Activate.
        /// </summary>
        public void Deactivate()
        {
            if (!m_isActive) return;
            m_isActive = false;

            Log.Info("[COIExtended] FlowView: Deactivating");

            m_instances.Clear();
            m_transportRanges.Clear();
            m_hasSelection = false;
            m_selectedTransports = null;
            m_selectedConnectors = null;
            m_selectedEndpoints = null;
            m_buffersDirty = false;
        }

        /// <summary>
        /// A null or empty transport set clears the selection; otherwise all three sets are stored
        /// by reference. Arrows are rebuilt only while active.
        /// </summary>
        public void SetSelectedNetwork(
            Set<Transport> transports,
            Set<IEntity> connectors,
            Set<IEntity> endpoints)
        {
            if (transports == null || transports.Count == 0)
            {
                m_hasSelection = false;
                m_selectedTransports = null;
                m_selectedConnectors = null;
                m_selectedEndpoints = null;
            }
            else
            {
                m_hasSelection = true;
                m_selectedTransports = transports;
                m_selectedConnectors = connectors;
                m_selectedEndpoints = endpoints;
            }

            if (m_isActive)
            {
                RebuildAllInstances();
            }
        }

        public void SetSelectedEntity(IEntity entity)
        {
            if (entity == null)
            {
                // A null entity clears the network selection.
                SetSelectedNetwork(null, null, null);
            }
        }

        /// <summary>
        /// Destroyed and unconstructed transports are skipped, and with a selection so is every
        /// transport outside it. Marking the buffers dirty makes the next compute-buffer render
        /// upload the new list.
        /// </summary>
        private void RebuildAllInstances()
        {
            m_instances.Clear();
            m_transportRanges.Clear();

            foreach (Transport transport in m_transportsManager.Transports)
            {
                if (transport.IsDestroyed || !transport.IsConstructed)
                {
                    continue;
                }

                if (m_hasSelection && !m_selectedTransports.Contains(transport))
                {
                    continue;
                }

                BuildTransportInstances(transport);
            }

            m_buffersDirty = true;
            Log.Info($"[COIExtended] FlowView: Built {m_instances.Count} arrows");
        }

        /// <summary>
        /// Spreads arrows over the interior waypoints. Example: 21 waypoints over 40 units give an
        /// ideal count of 5, segmentStep = max(1, 20 / 6) = 3 and a start index of 1, so arrows
        /// land on waypoints 1, 4, 7, 10, 13, 16 and 19, seven in all; the clamped count sets only
        /// the step, not the exact total. The first and last waypoints never get an arrow, so a
        /// two-waypoint transport gets none and no range entry.
        /// </summary>
        private void BuildTransportInstances(Transport transport)
        {
            TransportTrajectory trajectory = transport.Trajectory;
            int waypointCount = trajectory.Waypoints.Length;

            if (waypointCount < 2) return;

            float totalLength = CalculateTransportLength(trajectory);
            int idealArrowCount = Mathf.RoundToInt(totalLength / TARGET_ARROW_SPACING);
            int arrowsToSpawn = Mathf.Clamp(idealArrowCount, MIN_ARROWS_PER_TRANSPORT, MAX_ARROWS_PER_TRANSPORT);

            int segmentStep = Mathf.Max(1, (waypointCount - 1) / (arrowsToSpawn + 1));

            Color baseColor = ComputeBaseColorForTransport(transport);
            // With a selection every built transport is in it, so all arrows take the selection
            // color instead of product or connection colors.
            if (m_hasSelection)
            {
                baseColor = SELECTED_COLOR;
            }

            int instanceStartIndex = m_instances.Count;
            
            // Half a step in, but at least index 1, so no arrow sits on the start waypoint.
            int firstArrowIndex = segmentStep / 2;
            if (firstArrowIndex < 1) firstArrowIndex = 1;

            for (int i = firstArrowIndex; i < waypointCount - 1; i += segmentStep)
            {
                Vector3 direction = CalculateSmoothDirection(trajectory, i);
                
                if (direction.sqrMagnitude < 0.0001f) continue;

                TransportWaypoint waypoint = trajectory.Waypoints[i];
                Vector3 position = waypoint.Position.ToVector3();
                position.y += ARROW_HEIGHT_OFFSET;

                Quaternion rotation = Quaternion.LookRotation(direction, Vector3.up);
                rotation = rotation * ARROW_ROTATION_CORRECTION;

                m_instances.Add(new ArrowInstanceData
                {
                    Position = position,
                    Scale = ARROW_SCALE,
                    Rotation = rotation,
                    Color = baseColor
                });
            }

            // A range is recorded only for transports that produced arrows.
            int instanceCount = m_instances.Count - instanceStartIndex;
            
            if (instanceCount > 0)
            {
                m_transportRanges[transport] = new TransportArrowRange
                {
                    FirstInstanceIndex = instanceStartIndex,
                    Count = instanceCount
                };
            }
        }

        /// <summary>
        /// Sum of straight-line distances between consecutive waypoints; zero for fewer than two
        /// waypoints.
        /// </summary>
        private static float CalculateTransportLength(TransportTrajectory trajectory)
        {
            float totalLength = 0f;
            int waypointCount = trajectory.Waypoints.Length;
            
            for (int i = 1; i < waypointCount; i++)
            {
                Vector3 p1 = trajectory.Waypoints[i - 1].Position.ToVector3();
                Vector3 p2 = trajectory.Waypoints[i].Position.ToVector3();
                totalLength += Vector3.Distance(p1, p2);
            }
            
            return totalLength;
        }

        /// <summary>
        /// Interior points use the sum of the unit incoming and outgoing directions, which bisects
        /// corners: prev (0,0,0), current (1,0,0), next (1,0,1) gives (1,0,1), normalized to about
        /// (0.71,0,0.71). End points use their single segment. A reversal that cancels to near zero
        /// falls back to Vector3.forward, so a unit vector is returned in every case.
        /// </summary>
        private static Vector3 CalculateSmoothDirection(TransportTrajectory trajectory, int index)
        {
            int waypointCount = trajectory.Waypoints.Length;
            int prevIndex = Math.Max(0, index - 1);
            int nextIndex = Math.Min(waypointCount - 1, index + 1);

            Vector3 prev = trajectory.Waypoints[prevIndex].Position.ToVector3();
            Vector3 current = trajectory.Waypoints[index].Position.ToVector3();
            Vector3 next = trajectory.Waypoints[nextIndex].Position.ToVector3();
            
            Vector3 direction;
            
            if (index == 0)
            {
                direction = next - current;
            }
            else if (index >= waypointCount - 1)
            {
                direction = current - prev;
            }
            else
            {
                Vector3 dirPrev = (current - prev).normalized;
                Vector3 dirNext = (next - current).normalized;
                direction = dirPrev + dirNext;
            }
            
            if (direction.sqrMagnitude < 0.0001f)
            {
                direction = Vector3.forward;
            }
            
            return direction.normalized;
        }

        /// <summary>
        /// Starts from green or red by whether the start input port is connected, and looks only at
        /// the first product. For a product it prefers the transport color, then the transport
        /// accent color, then the product's general color unless that is empty or magenta, else the
        /// connection color; a near-black pick, with every channel at or below 0.05, also falls
        /// back to the connection color. With a product present and a non-black result, alpha is
        /// set to 0.95.
        /// </summary>
        private Color ComputeBaseColorForTransport(Transport transport)
        {
            Color connectionColor = transport.StartInputPort.IsConnected
                ? CONNECTED_COLOR
                : DISCONNECTED_COLOR;

            if (!transport.FirstProduct.HasValue)
            {
                return connectionColor;
            }

            TransportedProductMutable productInfo = transport.FirstProduct.Value;
            ProductProto product = productInfo.SlimId.ToFullOrPhantom(m_productsSlimIdManager);

            ColorRgba graphicsColor = product.Graphics.Color;
            ColorRgba transportColor = product.Graphics.TransportColor;
            ColorRgba transportAccentColor = product.Graphics.TransportAccentColor;

            Color productColor = transportColor.IsNotEmpty
                ? transportColor.ToColor()
                : transportAccentColor.IsNotEmpty
                    ? transportAccentColor.ToColor()
                    : (graphicsColor.IsEmpty || graphicsColor == ColorRgba.Magenta)
                        ? connectionColor
                        : graphicsColor.ToColor();

            if (productColor.r <= 0.05f && productColor.g <= 0.05f && productColor.b <= 0.05f)
            {
                return connectionColor;
            }

            productColor.a = 0.95f;
            return productColor;
        }

        /// <summary>
        /// Runs every frame but draws only when active, initialized, with a material and at least
        /// one arrow.
        /// </summary>
        private void RenderUpdate(GameTime gameTime)
        {
            if (!m_isActive || !m_isInitialized || m_arrowMaterial == null) return;
            
            int instanceCount = m_instances.Count;
            if (instanceCount == 0) return;

            if (m_useCustomShader)
            {
                RenderWithComputeBuffers(instanceCount);
            }
            else
            {
                RenderWithMatrices(instanceCount);
            }
        }

        /// <summary>
        /// Buffers grow to the next power of two when arrows outgrow them, e.g. 1500 arrows with
        /// size 1024 become 2048; the new buffers must be rebound to the material and fully
        /// uploaded, hence the forced dirty flag.
        /// </summary>
        private void RenderWithComputeBuffers(int instanceCount)
        {
            if (instanceCount > m_bufferSize)
            {
                int newSize = Mathf.NextPowerOfTwo(instanceCount);
                InitializeBuffers(newSize);
                m_arrowMaterial.SetBuffer("_PositionBuffer", m_positionBuffer);
                m_arrowMaterial.SetBuffer("_RotationBuffer", m_rotationBuffer);
                m_arrowMaterial.SetBuffer("_ColorBuffer", m_colorBuffer);
                m_buffersDirty = true;
            }

            if (m_buffersDirty)
            {
                for (int i = 0; i < instanceCount; i++)
                {
                    ArrowInstanceData data = m_instances[i];
                    // Packs position with scale in w, the quaternion as xyzw and the color as
                    // rgba.
                    m_positionData[i] = new Vector4(data.Position.x, data.Position.y, data.Position.z, data.Scale);
                    m_rotationData[i] = new Vector4(data.Rotation.x, data.Rotation.y, data.Rotation.z, data.Rotation.w);
                    m_colorData[i] = new Vector4(data.Color.r, data.Color.g, data.Color.b, data.Color.a);
                }

                m_positionBuffer.SetData(m_positionData, 0, 0, instanceCount);
                m_rotationBuffer.SetData(m_rotationData, 0, 0, instanceCount);
                m_colorBuffer.SetData(m_colorData, 0, 0, instanceCount);

                m_buffersDirty = false;
            }

            // Instance data comes from the bound buffers, so no property block is passed; shadows
            // are neither cast nor received.
            Graphics.DrawMeshInstancedProcedural(
                m_arrowMesh,
                0,
                m_arrowMaterial,
                m_renderBounds,
                instanceCount,
                null,
                UnityEngine.Rendering.ShadowCastingMode.Off,
                false
            );
        }

        /// <summary>
        /// Rebuilds matrices every frame in batches: 2500 arrows draw as 1023, 1023 and 454,
        /// reusing the one matrix array for each batch.
        /// </summary>
        private void RenderWithMatrices(int instanceCount)
        {
            for (int offset = 0; offset < instanceCount; offset += MAX_BATCH_SIZE)
            {
                int batchSize = Math.Min(MAX_BATCH_SIZE, instanceCount - offset);

                for (int i = 0; i < batchSize; i++)
                {
                    ArrowInstanceData data = m_instances[offset + i];
                    m_matrices[i] = Matrix4x4.TRS(data.Position, data.Rotation, Vector3.one * data.Scale);
                }

                Graphics.DrawMeshInstanced(
                    m_arrowMesh,
                    0,
                    m_arrowMaterial,
                    m_matrices,
                    batchSize,
                    m_propertyBlock,
                    UnityEngine.Rendering.ShadowCastingMode.Off,
                    false
                );
            }
        }

        /// <summary>
        /// Destroys only the material this class created; the mesh belongs to the asset database
        /// and is left alone.
        /// </summary>
        public void Dispose()
        {
            m_instances.Clear();
            m_transportRanges.Clear();
            ReleaseBuffers();

            if (m_arrowMaterial != null)
            {
                UnityEngine.Object.Destroy(m_arrowMaterial);
                m_arrowMaterial = null;
            }
        }
    }
}
