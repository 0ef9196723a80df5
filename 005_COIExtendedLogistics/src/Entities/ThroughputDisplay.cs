/*
 * Passes products from input ports to output ports after a short delay and counts how much it
 * sends out. Products arrive through ReceiveAsMuchAsFromPort into one slot per port. SimUpdate
 * moves them, in round-robin order, into a timed output queue. tryReleaseFirstProduct then pushes
 * the head of the queue to the connected output ports once it has waited m_delay ticks. Each port
 * connection change rebuilds the connected-port caches and, through
 * recomputeBufferSizeAndThresholds, the delay and the buffer limit. Each enabled update appends
 * the amount sent to a sliding window of WINDOW_SIZE entries, which ItemsTransferredLastMonth
 * scales up to a full window.
 */
using System;
using COIExtended.Logistics.Prototypes;
using Mafi;
using Mafi.Collections;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core;
using Mafi.Core.Economy;
using Mafi.Core.Entities;
using Mafi.Core.Entities.Static;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Factory.Transports;
using Mafi.Core.Factory.Zippers;
using Mafi.Core.Game;
using Mafi.Core.Ports;
using Mafi.Core.Ports.Io;
using Mafi.Core.Simulation;
using Mafi.Serialization;

namespace COIExtended.Logistics.Entities;

[GenerateSerializer(false, null, 0)]
public sealed class ThroughputDisplay : LayoutEntityBase, IEntityWithPorts, IStaticEntity, IEntityWithPosition, IAreaSelectableEntity, IRenderedEntity, IEntityWithSimUpdate
{
    public readonly ThroughputDisplayProto Prototype;

    private readonly ITransportsPredicates m_transportsPredicates;
    private readonly ISimLoopEvents m_simLoopEvents;
    private readonly TransportsManager m_transportsManager;

    /// <summary>
    /// Products waiting for release, oldest first; each entry keeps the sim step it was queued at,
    /// which drives both the release delay and same-step merging.
    /// </summary>
    private readonly Queueue<ZipBuffProduct> m_outputBuffer;
    /// <summary>
    /// Running totals kept in step with m_inputBuffer and m_outputBuffer so limit checks need no
    /// scan; tryReleaseFirstProduct resets the output total to zero if it finds the queue empty
    /// while the total is positive.
    /// </summary>
    private Quantity m_quantityInInputBuffer;
    private Quantity m_quantityInOutputBuffer;
    private Quantity m_maxBufferSize;
    private Duration m_delay;
    /// <summary>
    /// One slot per port, indexed by port index; a slot holds a single ProductQuantity and refuses
    /// further input on that port until SimUpdate or a disconnect empties it.
    /// </summary>
    private ProductQuantity[] m_inputBuffer;
    /// <summary>
    /// Round-robin positions into the connected-port caches, not into Ports; they are advanced
    /// before use and wrapped with modulo, so a cache that has shrunk stays in range.
    /// </summary>
    private int m_lastUsedInputPortIndex;
    private int m_lastUsedOutputPortIndex;

    /// <summary>
    /// Not saved; initialize rebuilds both caches after loading.
    /// </summary>
    [DoNotSave(0, null)]
    private ImmutableArray<IoPortData> m_connectedInputPortsCache;

    [DoNotSave(0, null)]
    private ImmutableArray<IoPortData> m_connectedOutputPortsCache;

    /// <summary>
    /// Amount sent in each of the last WINDOW_SIZE enabled updates; m_totalTransferred is the
    /// running sum of these entries.
    /// </summary>
    private readonly Queueue<Quantity> m_transferHistory;
    private Quantity m_totalTransferred;
    private static readonly int WINDOW_SIZE = 600;

    public override bool CanBePaused => false;

    public ImmutableArray<IoPort> Ports { get; private set; }

    public Quantity TotalQuantityInBuffers => m_quantityInInputBuffer + m_quantityInOutputBuffer;

    /// <summary>
    /// Each connected input port adds one unit on top of the throughput-based size.
    /// </summary>
    public Quantity MaxBufferSize => m_maxBufferSize + m_connectedInputPortsCache.Length.Quantity();

    public int OutputPortsConnected => m_connectedOutputPortsCache.Length;

    public Quantity ItemsTransferredLastMonth
    {
        get
        {
            if (m_transferHistory.IsEmpty) return Quantity.Zero;
            // Scales a partly filled window up to WINDOW_SIZE entries: 30 sent over 300 recorded
            // updates gives 30 * 600 / 300 = 60.
            return m_totalTransferred * WINDOW_SIZE / m_transferHistory.Count;
        }
    }

    public ThroughputDisplay(
        EntityId id,
        ThroughputDisplayProto proto,
        TileTransform transform,
        EntityContext context,
        ITransportsPredicates transportsPredicates,
        ISimLoopEvents simLoopEvents,
        TransportsManager transportsManager) : base(id, proto, transform, context)
    {
        Prototype = proto.CheckNotNull("Fix it!");
        m_transportsPredicates = transportsPredicates;
        m_simLoopEvents = simLoopEvents;
        m_transportsManager = transportsManager;
        m_outputBuffer = new Queueue<ZipBuffProduct>();
        // Ports must exist before the input buffer is sized from Ports.Length.
        createPorts();
        m_inputBuffer = new ProductQuantity[Ports.Length];
        for (int i = 0; i < m_inputBuffer.Length; i++)
        {
            m_inputBuffer[i] = ProductQuantity.None;
        }
        m_transferHistory = new Queueue<Quantity>(WINDOW_SIZE);
        m_totalTransferred = Quantity.Zero;
        recomputePortInfo();
    }

    [InitAfterLoad(InitPriority.Normal)]
    private void initialize()
    {
        // The port caches are not saved, so they are rebuilt here; this also recomputes the delay
        // and buffer size from the loaded ports.
        recomputePortInfo();
    }

    private void createPorts()
    {
        // Each port gets a fresh id from the context factory, and Map passes the index i along
        // with the port's prototype data.
        Ports = Prototype.Ports.Map((x, i) => IoPort.CreateFor(Context.PortIdFactory.GetNextId(), this, Prototype.Layout, Transform, x, i));
    }

    protected override void OnUpgradeDone(IEntityProto oldProto, IEntityProto newProto)
    {
        base.OnUpgradeDone(oldProto, newProto);
        // The old ports are disconnected and removed before new ones are created for the upgraded
        // prototype.
        foreach (IoPort port in Ports)
        {
            Context.IoPortsManager.DisconnectAndRemove(port);
        }
        createPorts();
        // The input buffer only grows: existing slots keep their products and new slots start
        // empty, while a smaller port count leaves the array as it is.
        if (m_inputBuffer.Length < Ports.Length)
        {
            ProductQuantity[] newBuffer = new ProductQuantity[Ports.Length];
            for (int i = 0; i < newBuffer.Length; i++)
            {
                newBuffer[i] = i < m_inputBuffer.Length ? m_inputBuffer[i] : ProductQuantity.None;
            }
            m_inputBuffer = newBuffer;
        }
        foreach (IoPort item in Ports)
        {
            // New ports are registered and connected only after the buffer has a slot for each of
            // them.
            Context.IoPortsManager.AddPortAndTryConnect(item);
        }
    }

    protected override void OnAddedToWorld(EntityAddReason reason)
    {
        base.OnAddedToWorld(reason);
        // Only an entity whose ConstructionState still holds its default value goes on; it starts
        // construction as soon as any port is connected to an already constructed entity.
        if (ConstructionState != default(ConstructionState))
        {
            return;
        }
        foreach (IoPort port in Ports)
        {
            if (port.ConnectedPort.HasValue && port.ConnectedPort.Value.OwnerEntity.IsConstructed)
            {
                StartConstructionIfNotStarted();
                break;
            }
        }
    }

    public void OnPortConnectionChanged(IoPort ourPort, IoPort otherPort)
    {
        recomputePortInfo();
        // SimUpdate only walks connected input ports, so a disconnected port's slot would never be
        // drained; its product is moved to the output queue instead.
        if (ourPort.IsNotConnected)
        {
            int portIndex = ourPort.PortIndex;
            if (m_inputBuffer[portIndex].IsNotEmpty)
            {
                moveInputToOutBuffer(portIndex);
            }
        }
    }

    private void recomputePortInfo()
    {
        m_connectedInputPortsCache = Ports.Filter((IoPort x) => x.IsConnectedAsInput).Map((IoPort x) => new IoPortData(x));
        m_connectedOutputPortsCache = Ports.Filter((IoPort x) => x.IsConnectedAsOutput).Map((IoPort x) => new IoPortData(x));
        recomputeBufferSizeAndThresholds();
    }

    public void SimUpdate()
    {
        // While the entity is disabled nothing moves and no history entry is recorded, so the
        // sliding window pauses.
        if (IsNotEnabled)
        {
            return;
        }
        // Inputs are drained only while the output queue is under the limit and there is an output
        // to send to. The limit is checked after each move, so one move can push the total past
        // MaxBufferSize.
        if (m_quantityInOutputBuffer < MaxBufferSize && !m_connectedOutputPortsCache.IsEmpty)
        {
            int length = m_connectedInputPortsCache.Length;
            for (int i = 0; i < length; i++)
            {
                // The index is advanced before it is read, so each update starts one past the port
                // used last: with 3 inputs and index 2 the scan visits 0, 1 and 2, and a break
                // after 0 makes the next update start at 1.
                int cacheIndex = (m_lastUsedInputPortIndex = (m_lastUsedInputPortIndex + 1) % length);
                IoPortData ioPortData = m_connectedInputPortsCache[cacheIndex];
                if (!m_inputBuffer[ioPortData.PortIndex].IsEmpty)
                {
                    moveInputToOutBuffer(ioPortData.PortIndex);
                    if (m_quantityInOutputBuffer >= MaxBufferSize)
                    {
                        break;
                    }
                }
            }
        }
        // A zero is recorded even when nothing is released, so idle updates lower the average.
        Quantity done = Quantity.Zero;
        if (m_quantityInOutputBuffer.IsPositive && !m_connectedOutputPortsCache.IsEmpty)
        {
            done = tryReleaseFirstProduct();
        }
        // Once the window is full, the oldest entry is dropped and subtracted, keeping
        // m_totalTransferred equal to the sum of the queue.
        if (m_transferHistory.Count >= WINDOW_SIZE)
        {
            Quantity oldestTransfer = m_transferHistory.Dequeue();
            m_totalTransferred -= oldestTransfer;
        }
        m_transferHistory.Enqueue(done);
        m_totalTransferred += done;
    }

    /// <summary>
    /// Returns the quantity not accepted. That is all of pq when the entity is disabled or this
    /// port's slot is occupied, and zero when the whole amount goes into the empty slot.
    /// </summary>
    Quantity IEntityWithPorts.ReceiveAsMuchAsFromPort(ProductQuantity pq, IoPortToken sourcePort)
    {
        if (IsNotEnabled)
        {
            // A disabled display whose ConstructionState is still the default starts construction
            // here; the products are refused either way.
            if (ConstructionState == default(ConstructionState))
            {
                Log.Warning("ThroughputDisplay was not constructed when it received products.");
                StartConstructionIfNotStarted();
            }
            return pq.Quantity;
        }
        if (m_inputBuffer[sourcePort.PortIndex].IsNotEmpty)
        {
            return pq.Quantity;
        }
        m_inputBuffer[sourcePort.PortIndex] = pq;
        m_quantityInInputBuffer += pq.Quantity;
        return Quantity.Zero;
    }

    private void moveInputToOutBuffer(int index)
    {
        ProductQuantity productQuantity = m_inputBuffer[index];
        m_quantityInInputBuffer -= productQuantity.Quantity;
        m_quantityInOutputBuffer += productQuantity.Quantity;
        m_inputBuffer[index] = ProductQuantity.None;
        // Entries of the same product queued in the same step are merged, so one
        // tryReleaseFirstProduct call releases them together: 4 units and then 6 units of one
        // product in one step become a single entry of 10.
        if (m_outputBuffer.IsNotEmpty)
        {
            ZipBuffProduct zipBuffProduct = m_outputBuffer.Last;
            if (zipBuffProduct.EnqueuedAtStep == m_simLoopEvents.CurrentStep && zipBuffProduct.ProductQuantity.Product == productQuantity.Product)
            {
                m_outputBuffer.PopLast();
                productQuantity = productQuantity.WithNewQuantity(zipBuffProduct.ProductQuantity.Quantity + productQuantity.Quantity);
            }
        }
        m_outputBuffer.Enqueue(new ZipBuffProduct(productQuantity, m_simLoopEvents.CurrentStep));
    }

    /// <summary>
    /// Enqueues and raises m_quantityInOutputBuffer, so pushed products are counted and released.
    /// </summary>
    internal void PushProductsToBuffer(ProductQuantity pq)
    {
        // Unlike moveInputToOutBuffer, this neither checks MaxBufferSize nor merges with the last
        // entry.
        m_quantityInOutputBuffer += pq.Quantity;
        m_outputBuffer.Enqueue(new ZipBuffProduct(pq, m_simLoopEvents.CurrentStep));
    }

    private Quantity tryReleaseFirstProduct()
    {
        if (m_outputBuffer.IsEmpty)
        {
            // An empty queue with a positive counter means the totals have drifted apart; the
            // counter is reset so SimUpdate stops trying to release.
            if (m_quantityInOutputBuffer.IsPositive)
            {
                Log.Error($"Invalid state, m_outputBuffer is empty but quantityInOutputBuffer is {m_quantityInOutputBuffer}");
                m_quantityInOutputBuffer = Quantity.Zero;
            }
            return Quantity.Zero;
        }
        ZipBuffProduct first = m_outputBuffer.Peek();
        // The head must wait at least m_delay steps after being queued, and all later entries wait
        // behind it.
        if (m_simLoopEvents.CurrentStep - first.EnqueuedAtStep < m_delay)
        {
            return Quantity.Zero;
        }
        ProductQuantity pq = first.ProductQuantity;
        Quantity done = Quantity.Zero;
        ImmutableArray<IoPortData> connectedOutputPortsCache = m_connectedOutputPortsCache;
        int length = connectedOutputPortsCache.Length;
        // Output ports are tried in round-robin order; SendAsMuchAs lowers pq by what each port
        // takes, so the remainder is offered to the next port.
        for (int i = 0; i < length; i++)
        {
            int cacheIndex = (m_lastUsedOutputPortIndex = (m_lastUsedOutputPortIndex + 1) % length);
            Quantity quantityBefore = pq.Quantity;
            connectedOutputPortsCache[cacheIndex].SendAsMuchAs(ref pq);
            Quantity sent = quantityBefore - pq.Quantity;
            done += sent;
            if (pq.IsEmpty)
            {
                // When the entry is fully sent, its original quantity leaves the counter and the
                // entry is dequeued.
                m_quantityInOutputBuffer -= first.ProductQuantity.Quantity;
                m_outputBuffer.Dequeue();
                return done;
            }
        }
        // When the entry is partly sent, the counter drops by the amount that left and the head is
        // replaced by the remainder. The remainder keeps its original step so it does not wait the
        // delay again: 10 queued with 4 sent leaves an entry of 6 and lowers the counter by 4.
        if (pq.Quantity < first.ProductQuantity.Quantity)
        {
            Quantity releasedQuantity = first.ProductQuantity.Quantity - pq.Quantity;
            m_quantityInOutputBuffer -= releasedQuantity;
            m_outputBuffer.GetRefFirst() = new ZipBuffProduct(pq, first.EnqueuedAtStep);
        }
        return done;
    }

    private void recomputeBufferSizeAndThresholds()
    {
        PartialQuantity inputThroughput = PartialQuantity.Zero;
        PartialQuantity outputThroughput = PartialQuantity.Zero;
        foreach (IoPort port in Ports)
        {
            if (!port.IsConnected)
            {
                continue;
            }
            PartialQuantity maxThroughputPerTick = port.GetMaxThroughputPerTick();
            if (port.IsConnectedAsInput)
            {
                inputThroughput += maxThroughputPerTick;
            }
            else if (port.IsConnectedAsOutput)
            {
                outputThroughput += maxThroughputPerTick;
            }
            else
            {
                Log.Error("Port connected but is not input or output.");
            }
        }
        // A side with no connected port has zero throughput, so the minimum is zero, the delay is
        // 10 ticks and m_maxBufferSize is zero.
        PartialQuantity minThroughput = inputThroughput.Min(outputThroughput);
        // Slower connections wait longer: up to 1 per tick waits 10 ticks, up to 3 per tick waits
        // 5, and anything faster waits 2.
        if (minThroughput.Value <= Fix32.One)
        {
            m_delay = 10.Ticks();
        }
        else if (minThroughput.Value <= Fix32.Three)
        {
            m_delay = 5.Ticks();
        }
        else
        {
            m_delay = 2.Ticks();
        }
        // Buffer holds one and a half delays of throughput: at 2 per tick the delay is 5 ticks,
        // bufferTicks = 7, so the size is 14.
        int bufferTicks = 3 * m_delay.Ticks / 2;
        // ToQuantityCeiled rounds up: at 0.5 per tick the delay is 10 ticks and bufferTicks is 15,
        // so 15 * 0.5 = 7.5 is stored as 8.
        m_maxBufferSize = (bufferTicks * minThroughput).ToQuantityCeiled();
    }

    /// <summary>
    /// Adds to entries already in aggregated rather than clearing it, summing the input slots and
    /// queued entries per product.
    /// </summary>
    public void GetAllBufferedProducts(Lyst<ProductQuantity> aggregated)
    {
        ProductQuantity[] inputBuffer = m_inputBuffer;
        for (int i = 0; i < inputBuffer.Length; i++)
        {
            ProductQuantity productQuantity = inputBuffer[i];
            if (productQuantity.IsNotEmpty)
            {
                aggregateQuantityInList(productQuantity, aggregated);
            }
        }
        foreach (ZipBuffProduct item in m_outputBuffer)
            aggregateQuantityInList(item.ProductQuantity, aggregated);
    }

    public Upoints GetQuickRemoveCost(out bool canAfford)
    {
        canAfford = false;
        Quantity quantity = Quantity.Zero;
        // The cost is based on the total quantity of all products together, from input slots and
        // queue alike.
        foreach (ProductQuantity productQuantity in m_inputBuffer)
        {
            quantity += productQuantity.Quantity;
        }
        foreach (ZipBuffProduct item in m_outputBuffer)
        {
            quantity += item.ProductQuantity.Quantity;
        }
        // A null result from the helper counts as zero cost.
        Upoints upoints = QuickDeliverCostHelper.QuantityToUnityCost(quantity.Value, Context.UpointsManager.QuickActionCostMultiplier) ?? Upoints.Zero;
        canAfford = Context.UpointsManager.CanConsume(upoints);
        return upoints;
    }

    public void QuickRemoveAllProducts()
    {
        Upoints quickRemoveCost = GetQuickRemoveCost(out var canAfford);
        // Nothing happens when the cost is zero, as with empty buffers, or when it cannot be
        // afforded.
        if (quickRemoveCost.IsPositive && canAfford)
        {
            Context.UpointsManager.ConsumeExactly(IdsCore.UpointsCategories.QuickRemove, quickRemoveCost);
            clearAllProducts();
        }
    }

    private void clearAllProducts()
    {
        IAssetTransactionManager assetTransactionManager = Context.AssetTransactionManager;
        for (int i = 0; i < m_inputBuffer.Length; i++)
        {
            // Every input slot is handed to the asset transaction manager before it is emptied;
            // queued entries are handed over only when they are not empty.
            assetTransactionManager.StoreClearedProduct(m_inputBuffer[i]);
            m_inputBuffer[i] = ProductQuantity.None;
        }
        foreach (ZipBuffProduct item in m_outputBuffer)
        {
            if (item.ProductQuantity.IsNotEmpty)
            {
                assetTransactionManager.StoreClearedProduct(item.ProductQuantity);
            }
        }
        m_outputBuffer.Clear();
        m_quantityInInputBuffer = Quantity.Zero;
        m_quantityInOutputBuffer = Quantity.Zero;
    }

    protected override void OnDestroy()
    {
        // Buffered products are handed to the asset transaction manager before the base
        // destruction runs.
        clearAllProducts();
        base.OnDestroy();
    }

    public static void Serialize(ThroughputDisplay value, BlobWriter writer)
    {
        // Data is written only when TryStartClassSerialization returns true, through the delayed
        // action set up in the static constructor.
        if (writer.TryStartClassSerialization(value))
        {
            writer.EnqueueDataSerialization(value, s_serializeDataDelayedAction);
        }
    }

    /// <summary>
    /// DeserializeData reads these fields in exactly this order, so any change here must be
    /// mirrored there. The port caches are not written.
    /// </summary>
    protected override void SerializeData(BlobWriter writer)
    {
        base.SerializeData(writer);
        Duration.Serialize(m_delay, writer);
        writer.WriteArray(m_inputBuffer);
        writer.WriteInt(m_lastUsedInputPortIndex);
        writer.WriteInt(m_lastUsedOutputPortIndex);
        Quantity.Serialize(m_maxBufferSize, writer);
        Queueue<ZipBuffProduct>.Serialize(m_outputBuffer, writer);
        Quantity.Serialize(m_quantityInInputBuffer, writer);
        Quantity.Serialize(m_quantityInOutputBuffer, writer);
        writer.WriteGeneric(m_simLoopEvents);
        TransportsManager.Serialize(m_transportsManager, writer);
        writer.WriteGeneric(m_transportsPredicates);
        ImmutableArray<IoPort>.Serialize(Ports, writer);
        writer.WriteGeneric(Prototype);
        Queueue<Quantity>.Serialize(m_transferHistory, writer);
        Quantity.Serialize(m_totalTransferred, writer);
    }

    public static ThroughputDisplay Deserialize(BlobReader reader)
    {
        if (reader.TryStartClassDeserialization(out ThroughputDisplay obj))
        {
            reader.EnqueueDataDeserialization(obj, s_deserializeDataDelayedAction, null);
        }
        return obj;
    }

    protected override void DeserializeData(BlobReader reader)
    {
        base.DeserializeData(reader);
        m_delay = Duration.Deserialize(reader);
        // Readonly fields are assigned by name through SetField, so these strings must match the
        // field names.
        reader.SetField(this, "m_inputBuffer", reader.ReadArray<ProductQuantity>());
        m_lastUsedInputPortIndex = reader.ReadInt();
        m_lastUsedOutputPortIndex = reader.ReadInt();
        m_maxBufferSize = Quantity.Deserialize(reader);
        reader.SetField(this, "m_outputBuffer", Queueue<ZipBuffProduct>.Deserialize(reader));
        m_quantityInInputBuffer = Quantity.Deserialize(reader);
        m_quantityInOutputBuffer = Quantity.Deserialize(reader);
        reader.SetField(this, "m_simLoopEvents", reader.ReadGenericAs<ISimLoopEvents>());
        reader.SetField(this, "m_transportsManager", TransportsManager.Deserialize(reader));
        reader.SetField(this, "m_transportsPredicates", reader.ReadGenericAs<ITransportsPredicates>());
        Ports = ImmutableArray<IoPort>.Deserialize(reader);
        reader.SetField(this, "Prototype", reader.ReadGenericAs<ThroughputDisplayProto>());
        reader.SetField(this, "m_transferHistory", Queueue<Quantity>.Deserialize(reader));
        m_totalTransferred = Quantity.Deserialize(reader);
        // initialize runs once loading is done to rebuild the unsaved port caches.
        reader.RegisterInitAfterLoad(this, "initialize", InitPriority.Normal);
    }

    static ThroughputDisplay()
    {
        s_serializeDataDelayedAction = delegate (object obj, BlobWriter writer)
        {
            ((ThroughputDisplay)obj).SerializeData(writer);
        };
        s_deserializeDataDelayedAction = delegate (object obj, BlobReader reader)
        {
            ((ThroughputDisplay)obj).DeserializeData(reader);
        };
    }

    /// <summary>
    /// Searches the list linearly by product; a product not yet listed is appended as a new entry.
    /// </summary>
    private static void aggregateQuantityInList(ProductQuantity pq, Lyst<ProductQuantity> aggregated)
    {
        for (int i = 0; i < aggregated.Count; i++)
        {
            if (aggregated[i].Product == pq.Product)
            {
                aggregated[i] += pq.Quantity;
                return;
            }
        }
        aggregated.Add(pq);
    }

    private static readonly Action<object, BlobWriter> s_serializeDataDelayedAction;
    private static readonly Action<object, BlobReader> s_deserializeDataDelayedAction;
}
