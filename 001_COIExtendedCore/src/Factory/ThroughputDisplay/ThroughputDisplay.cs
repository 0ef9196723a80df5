/*
 * Runs a one-tile pass-through buffer that takes products in on its input ports, holds them for a
 * short delay, and sends them out of its output ports, while counting how much it moved. Input
 * slots filled by ReceiveAsMuchAsFromPort are drained into a time-stamped output queue during
 * SimUpdate. That update then releases the head of the queue round-robin across the connected
 * outputs once the delay has passed. The delay and the buffer size are recomputed from connected
 * port throughput whenever connections change. Every SimUpdate call adds exactly one entry to a
 * rolling history, which backs the per-period throughput figures.
 */
using System;
using COIExtended.Core.UserSettings;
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
using static Mafi.Core.IdsCore;
using Mafi.Core.Ports;
using Mafi.Core.Ports.Io;
using Mafi.Core.Prototypes;
using Mafi.Core.Simulation;
using Mafi.Serialization;

namespace COIExtended.Core.Factory.ThroughputDisplay
{
    [GenerateSerializer(false, null, 0)]
    public sealed class ThroughputDisplay : LayoutEntityBase, IEntityWithSimUpdate, IEntityWithPortsEarlyExit, IEntityWithQuickRemove, IEntityWithCloneableConfig
    {
        /// <summary>
        /// Not saved; initialize rebuilds it after load, so it is valid once initialize has run.
        /// </summary>
        [DoNotSave(0, null)]
        private ImmutableArray<IoPortData> m_connectedInputPortsCache;

        [DoNotSave(0, null)]
        private ImmutableArray<IoPortData> m_connectedOutputPortsCache;

        private static readonly Action<object, BlobWriter> s_serializeDataDelayedAction;

        private static readonly Action<object, BlobReader> s_deserializeDataDelayedAction;

        private readonly ISimLoopEvents m_simLoopEvents;

        private readonly TransportsManager m_transportsManager;

        public readonly ThroughputDisplayProto Prototype;

        /// <summary>
        /// Each entry holds one product and the step it was enqueued at. The sum of its quantities
        /// is kept in m_quantityInOutputBuffer.
        /// </summary>
        private readonly Queueue<ZipBuffProduct> m_outputBuffer;

        /// <summary>
        /// One slot per port, indexed by port index, holding at most one ProductQuantity. A
        /// non-empty slot refuses further input until SimUpdate moves it out.
        /// </summary>
        private ProductQuantity[] m_inputBuffer;

        private Quantity m_quantityInInputBuffer;

        private Quantity m_quantityInOutputBuffer;

        private Quantity m_maxBufferSize;

        private Duration m_delay;

        /// <summary>
        /// Index into m_connectedInputPortsCache, not into Ports.
        /// </summary>
        private int m_lastUsedInputPortIndex;

        private int m_lastUsedOutputPortIndex;

        public ImmutableArray<IoPort> Ports { get; private set; }

        public override bool CanBePaused => false;

        public Quantity TotalQuantityInBuffers => m_quantityInInputBuffer + m_quantityInOutputBuffer;
        /// <summary>
        /// The limit is widened by one unit per connected input port.
        /// </summary>
        public Quantity MaxBufferSize => m_maxBufferSize + m_connectedInputPortsCache.Length.Quantity();

        public int OutputPortsConnected => m_connectedOutputPortsCache.Length;

        // Add throughput statistics
        private readonly Queueue<Quantity> m_transferHistory;
        /// <summary>
        /// Running sum of every entry in m_transferHistory, kept in step on each enqueue and
        /// dequeue.
        /// </summary>
        private Quantity m_totalTransferred;
        public Quantity ItemsTransferredLastMonth => GetItemsTransferredForPeriod(Duration.OneMonth);

        // Add display angle tracking
        private AngleDegrees1f m_displayAngle = AngleDegrees1f.Zero;
        public AngleDegrees1f DisplayAngle
        {
            get => m_displayAngle;
            set => m_displayAngle = value.Normalized;
        }

        // Method to get throughput for a specific time period (in ticks)
        public Quantity GetItemsTransferredForPeriod(Duration time)
        {
            // With no history there is nothing to average, which also avoids dividing by zero.
            if (m_transferHistory.IsEmpty)
                return Quantity.Zero;

            // Average per recorded tick, scaled to the period. Example: 600 moved over 300
            // recorded ticks, asked for 100 ticks, gives 600 * 100 / 300 = 200.
            return m_totalTransferred * time.Ticks / m_transferHistory.Count;
        }

        public ThroughputDisplay(EntityId id, ThroughputDisplayProto proto, TileTransform transform, EntityContext context, ISimLoopEvents simLoopEvents, TransportsManager transportsManager)
            : base(id, proto, transform, context)
        {
            // Initialize throughput statistics
            m_transferHistory = new Queueue<Quantity>(Duration.OneMonth.Ticks);

            m_totalTransferred = Quantity.Zero;
            m_outputBuffer = new Queueue<ZipBuffProduct>();
            Prototype = proto.CheckNotNull("Fix it!");
            m_simLoopEvents = simLoopEvents;
            m_transportsManager = transportsManager;
            // Ports must exist before the input buffer is sized from Ports.Length, and
            // recomputePortInfo reads them last.
            createPorts();
            m_inputBuffer = new ProductQuantity[Ports.Length];
            for (int i = 0; i < m_inputBuffer.Length; i++)
                m_inputBuffer[i] = ProductQuantity.None;
            recomputePortInfo();
        }

        /// <summary>
        /// Runs after load to rebuild the port caches and buffer thresholds, since those are not
        /// saved.
        /// </summary>
        [InitAfterLoad(InitPriority.Normal)]
        private void initialize() => recomputePortInfo();

        private void createPorts()
        {
            // Creates one port for each prototype port, with the same index and a fresh port id.
            Ports = Prototype.Ports.Map((x, i) =>
                IoPort.CreateFor(Context.PortIdFactory.GetNextId(), this, Prototype.Layout, Transform, x, i));
        }

        protected override void OnUpgradeDone(IEntityProto oldProto, IProtoWithUpgrade newProto)
        {
            base.OnUpgradeDone(oldProto, newProto);
            // The old ports are disconnected and removed before new ones are built from the
            // upgraded prototype, then added back and connected.
            foreach (IoPort oldPort in Ports)
                Context.IoPortsManager.DisconnectAndRemove(oldPort);
            createPorts();
            // The slot array only grows, keeping existing slot contents; with fewer ports it keeps
            // its old length.
            if (m_inputBuffer.Length < Ports.Length)
            {
                ProductQuantity[] newBuffer = new ProductQuantity[Ports.Length];
                for (int i = 0; i < newBuffer.Length; i++)
                    newBuffer[i] = i < m_inputBuffer.Length ? m_inputBuffer[i] : ProductQuantity.None;
                m_inputBuffer = newBuffer;
            }
            foreach (IoPort newPort in Ports)
                Context.IoPortsManager.AddPortAndTryConnect(newPort);
        }

        protected override void OnAddedToWorld(EntityAddReason reason)
        {
            base.OnAddedToWorld(reason);
            // Construction is started only if it has not begun and at least one port leads to a
            // constructed entity.
            if (ConstructionState != ConstructionState.NotStarted || !Ports.Any(f => f.ConnectedPort.HasValue && f.ConnectedPort.Value.OwnerEntity.IsConstructed))
                return;
            StartConstructionIfNotStarted();
        }

        public void OnPortConnectionChanged(IoPort ourPort, IoPort otherPort)
        {
            recomputePortInfo();
            // Only a disconnect needs more work. SimUpdate visits connected input slots only, so a
            // product left in a slot of a now-disconnected port is moved to the output queue.
            if (!ourPort.IsNotConnected)
                return;
            int portIndex = ourPort.PortIndex;
            if (m_inputBuffer[portIndex].IsNotEmpty)
                moveInputToOutBuffer(portIndex);
        }

        private void recomputePortInfo()
        {
            m_connectedInputPortsCache = Ports.Filter(x => x.IsConnectedAsInput).Map(x => new IoPortData(x));
            m_connectedOutputPortsCache = Ports.Filter(x => x.IsConnectedAsOutput).Map(x => new IoPortData(x));
            recomputeBufferSizeAndThresholds();
        }

        public void SimUpdate()
        {
            // With no way out, the tick is recorded as zero so the history keeps one entry per
            // tick.
            if (IsNotEnabled || m_connectedOutputPortsCache.IsEmpty)
            {
                updateTransferHistory(Quantity.Zero);
                return;
            }
            // Input is drained only while the output queue is under the limit. A whole slot is
            // moved at a time, so the queue can end up above the limit.
            if (m_quantityInOutputBuffer.Value < MaxBufferSize.Value && m_quantityInInputBuffer.Value > 0)
            {
                int connectedInputPortsLength = m_connectedInputPortsCache.Length;
                if (connectedInputPortsLength == 1)
                {
                    int portIndex = m_connectedInputPortsCache[0].PortIndex;
                    if (m_inputBuffer[portIndex].Quantity.Value > 0)
                        moveInputToOutBuffer(portIndex);
                }
                else
                {
                    for (int index = 0; index < connectedInputPortsLength; ++index)
                    {
                        // Round-robin starts one past the last used input and advances the saved
                        // index as it goes, spreading drains across inputs over ticks.
                        int i = m_lastUsedInputPortIndex = (m_lastUsedInputPortIndex + 1) % connectedInputPortsLength;
                        int portIndex = m_connectedInputPortsCache[i].PortIndex;
                        if (m_inputBuffer[portIndex].Quantity.Value != 0)
                        {
                            moveInputToOutBuffer(portIndex);
                            if (!(m_quantityInOutputBuffer.Value < MaxBufferSize.Value))
                                break;
                        }
                    }
                }
            }
            // Each branch that follows records exactly one history entry for this tick, either
            // here or inside tryReleaseFirstProduct.
            if (m_quantityInOutputBuffer.Value > 0)
            {
                tryReleaseFirstProduct();
                return;
            }
            updateTransferHistory(Quantity.Zero);
        }

        private void updateTransferHistory(Quantity sentThisTick)
        {
            // Keeps the window to at most one month of ticks by dropping the oldest entry and
            // taking it off the total.
            if (m_transferHistory.Count >= Duration.OneMonth.Ticks)
            {
                // Remove oldest value when at capacity
                var oldestValue = m_transferHistory.Dequeue();
                m_totalTransferred -= oldestValue;
            }

            // Add new value
            m_transferHistory.Enqueue(sentThisTick);
            m_totalTransferred += sentThisTick;
        }
        

        /// <summary>
        /// Reports whether this port's slot can accept anything, letting senders skip a full slot.
        /// </summary>
        bool IEntityWithPortsEarlyExit.CouldReceiveFromPortEarlyExit(IoPortToken sourcePort) => m_inputBuffer[sourcePort.PortIndex].IsEmpty;

        /// <summary>
        /// Returns the amount not accepted. The whole offer is either taken into the empty slot or
        /// refused.
        /// </summary>
        Quantity IEntityWithPorts.ReceiveAsMuchAsFromPort(ProductQuantity pq, IoPortToken sourcePort)
        {
            if (IsNotEnabled)
            {
                // When disabled, products are refused. If construction never started, it is
                // started here so the entity can be built.
                if (ConstructionState != ConstructionState.NotStarted)
                    return pq.Quantity;
                Log.Warning("Throughput display was not constructed when it received products.");
                StartConstructionIfNotStarted();
                Assert.That(ConstructionState).IsNotEqualTo(ConstructionState.NotStarted);
                return pq.Quantity;
            }
            if (m_inputBuffer[sourcePort.PortIndex].IsNotEmpty)
                return pq.Quantity;
            m_inputBuffer[sourcePort.PortIndex] = pq;
            m_quantityInInputBuffer = new Quantity(pq.Quantity.Value + m_quantityInInputBuffer.Value);
            return Quantity.Zero;
        }

        /// <summary>
        /// Empties a slot into the output queue. It merges with the last queue entry when that
        /// entry has the same product and was enqueued this step. Example: 3 iron then 2 iron from
        /// two inputs in one step become one entry of 5.
        /// </summary>
        private void moveInputToOutBuffer(int portIndex)
        {
            ProductQuantity productQuantity = m_inputBuffer[portIndex];
            m_quantityInInputBuffer -= productQuantity.Quantity;
            m_quantityInOutputBuffer += productQuantity.Quantity;
            m_inputBuffer[portIndex] = ProductQuantity.None;
            if (m_outputBuffer.IsNotEmpty)
            {
                ZipBuffProduct last = m_outputBuffer.Last;
                if (last.EnqueuedAtStep.Value == m_simLoopEvents.CurrentStep.Value && last.ProductQuantity.Product == productQuantity.Product)
                {
                    m_outputBuffer.PopLast();
                    productQuantity = productQuantity.WithNewQuantity(last.ProductQuantity.Quantity + productQuantity.Quantity);
                }
            }
            m_outputBuffer.Enqueue(new ZipBuffProduct(productQuantity, m_simLoopEvents.CurrentStep));
        }

        /// <summary>
        /// Unlike moveInputToOutBuffer, this never merges with the last entry and leaves the input
        /// slots alone.
        /// </summary>
        internal void PushProductsToBuffer(ProductQuantity pq)
        {
            // Adds to the queue and raises m_quantityInOutputBuffer, so items pushed here are
            // counted in that total.
            m_quantityInOutputBuffer += pq.Quantity;
            m_outputBuffer.Enqueue(new ZipBuffProduct(pq, m_simLoopEvents.CurrentStep));
        }

        private void tryReleaseFirstProduct()
        {
            if (m_outputBuffer.IsEmpty)
            {
                // Reached when the counter and the queue disagree; the counter is reset to match
                // the empty queue.
                Log.Error($"Invalid state, m_outputBuffer is empty but quantityInOutputBuffer is {m_quantityInOutputBuffer}");
                m_quantityInOutputBuffer = Quantity.Zero;
                updateTransferHistory(Quantity.Zero);
                return;
            }

            ZipBuffProduct first = m_outputBuffer.Peek();

            // The head waits until m_delay steps have passed since it was enqueued.
            if (m_simLoopEvents.CurrentStep - first.EnqueuedAtStep < m_delay)
            {
                updateTransferHistory(Quantity.Zero);
                return;
            }
            
            ImmutableArray<IoPortData> connectedOutputPortsCache = m_connectedOutputPortsCache;
            ProductQuantity productQuantity = first.ProductQuantity;
            Quantity quantitySent = Quantity.Zero;
            bool triedToSend = false;
            int portsTried = 0;
            int length = connectedOutputPortsCache.Length;
            while (portsTried < length)
            {
                // Round-robin across outputs, starting one past the last used output.
                int i = m_lastUsedOutputPortIndex = (m_lastUsedOutputPortIndex + 1) % length;
                // Outputs whose receiver reports it cannot take anything are skipped without
                // sending.
                if (connectedOutputPortsCache[i].ConnectedTo.ValueOrNull is IEntityWithPortsEarlyExit connectedTo && !connectedTo.CouldReceiveFromPortEarlyExit(connectedOutputPortsCache[i].ConnectedPortToken))
                {
                    ++portsTried;
                }
                else
                {
                    Quantity quantityBefore = productQuantity.Quantity;
                    connectedOutputPortsCache[i].SendAsMuchAs(ref productQuantity);
                    quantitySent += quantityBefore - productQuantity.Quantity;
                    triedToSend = true;
                    // Any remainder is offered to the next output in the same tick.
                    if (!productQuantity.IsEmpty)
                    {
                        ++portsTried;
                        continue;
                    }
                    // Fully sent: the head entry is dequeued and its quantity is removed from the
                    // counter.
                    m_quantityInOutputBuffer -= first.ProductQuantity.Quantity;
                    m_outputBuffer.Dequeue();
                    updateTransferHistory(quantitySent);
                    return;
                }
            }
            // Every output was skipped, so nothing moved.
            if (!triedToSend)
            {
                updateTransferHistory(Quantity.Zero);
                return;
            }
            // Partly sent: the head keeps the remainder and its original step, so it is not
            // delayed again. Example: head 10, outputs take 4 then 0, so the head becomes 6 and
            // the counter drops by 4.
            if (productQuantity.Quantity < first.ProductQuantity.Quantity)
            {
                m_outputBuffer.GetRefFirst() = new ZipBuffProduct(productQuantity, first.EnqueuedAtStep);
                m_quantityInOutputBuffer -= first.ProductQuantity.Quantity - productQuantity.Quantity;
                updateTransferHistory(quantitySent);
                return;
            }
            updateTransferHistory(quantitySent);
        }

        private void recomputeBufferSizeAndThresholds()
        {
            // Sums the maximum per-tick throughput of connected inputs and of connected outputs
            // separately; unconnected ports add nothing.
            PartialQuantity inputThroughput = PartialQuantity.Zero;
            PartialQuantity outputThroughput = PartialQuantity.Zero;
            foreach (IoPort port in Ports)
            {
                if (!port.IsConnected)
                    continue;
                PartialQuantity throughputPerTick = port.GetMaxThroughputPerTick();
                if (port.IsConnectedAsInput)
                    inputThroughput += throughputPerTick;
                else if (port.IsConnectedAsOutput)
                    outputThroughput += throughputPerTick;
                else
                    Log.Error("Port connected but is not input or output.");
            }
            // The slower side sets the delay: up to 1 per tick gives 10 ticks, up to 3 gives 5,
            // and anything faster gives 2. Example: min 1 gives delay 10, bufferTicks 15, size 15.
            // With no connected inputs the min is zero, which gives delay 10 and size 0.
            PartialQuantity min = inputThroughput.Min(outputThroughput);
            if (min.Value <= Fix32.One)
            {
                m_delay = 10.Ticks();
            }
            else if (min.Value <= Fix32.Three)
            {
                m_delay = 5.Ticks();
            }
            else
            {
                m_delay = 2.Ticks();
            }
            int bufferTicks = 3 * m_delay.Ticks / 2;
            // The buffer holds one and a half delays of flow. Example: min 2 per tick gives a
            // delay of 5, bufferTicks 3 * 5 / 2 = 7, so the size is ceil(7 * 2) = 14.
            m_maxBufferSize = (bufferTicks * min).ToQuantityCeiled();
        }

        /// <summary>
        /// Adds the contents of the input slots and the output queue into the caller's list. It
        /// merges by product with entries already in the list, so the list is added to, not
        /// replaced.
        /// </summary>
        public void GetAllBufferedProducts(Lyst<ProductQuantity> aggregated)
        {
            ProductQuantity[] inputBuffer = m_inputBuffer;
            for (int index = 0; index < inputBuffer.Length; ++index)
            {
                ProductQuantity pq = inputBuffer[index];
                if (pq.IsNotEmpty)
                    addToAggregated(pq);
            }
            Queueue<ZipBuffProduct>.Enumerator enumerator = m_outputBuffer.GetEnumerator();
            while (enumerator.MoveNext())
                addToAggregated(enumerator.Current.ProductQuantity);

            void addToAggregated(ProductQuantity pq)
            {
                for (int i = 0; i < aggregated.Count; ++i)
                {
                    if (aggregated[i].Product == pq.Product)
                    {
                        aggregated[i] += pq.Quantity;
                        return;
                    }
                }
                aggregated.Add(pq);
            }
        }

        /// <summary>
        /// Costs the total held in the input slots and the output queue. A null result from the
        /// cost helper counts as zero.
        /// </summary>
        public Upoints GetQuickRemoveCost(out bool canAfford)
        {
            canAfford = false;
            Quantity quantity = Quantity.Zero;
            Upoints cost;
            for (int index = 0; index < m_inputBuffer.Length; ++index)
                quantity += m_inputBuffer[index].Quantity;
            Queueue<ZipBuffProduct>.Enumerator enumerator = m_outputBuffer.GetEnumerator();
            while (enumerator.MoveNext())
            {
                ZipBuffProduct current = enumerator.Current;
                quantity += current.ProductQuantity.Quantity;
            }

            cost = QuickDeliverCostHelper.QuantityToUnityCost(quantity.Value, Context.UpointsManager.QuickActionCostMultiplier, true) ?? Upoints.Zero;
            canAfford = Context.UpointsManager.CanConsume(cost);
            return cost;
        }

        public void QuickRemoveAllProducts()
        {
            Upoints quickRemoveCost = GetQuickRemoveCost(out var canAfford);
            // Nothing is charged or cleared unless the cost is positive and affordable.
            if (quickRemoveCost.IsNotPositive || !canAfford)
                return;
            Context.UpointsManager.ConsumeExactly(UpointsCategories.QuickRemove, quickRemoveCost);
            clearAllProducts();
        }

        void IEntityWithCloneableConfig.AddToConfig(EntityConfigData data)
        {
            data.SetDisplayAngle(m_displayAngle);
        }

        /// <summary>
        /// Config from another entity type is ignored. The angle goes through the setter, so it is
        /// normalized.
        /// </summary>
        void IEntityWithCloneableConfig.ApplyConfig(EntityConfigData data)
        {
            if (GetType() != data.EntityType)
                return;

            AngleDegrees1f? displayAngle = data.GetDisplayAngle();
            if (displayAngle.HasValue)
            {
                DisplayAngle = displayAngle.Value;
            }
        }
        /// <summary>
        /// Hands every held product to the asset transaction manager, then resets both buffers and
        /// their counters to zero.
        /// </summary>
        private void clearAllProducts()
        {
            IAssetTransactionManager assetTransactionManager = Context.AssetTransactionManager;
            for (int index = 0; index < m_inputBuffer.Length; ++index)
            {
                assetTransactionManager.StoreClearedProduct(m_inputBuffer[index]);
                m_inputBuffer[index] = ProductQuantity.None;
            }
            m_quantityInInputBuffer = Quantity.Zero;
            Queueue<ZipBuffProduct>.Enumerator enumerator = m_outputBuffer.GetEnumerator();
            while (enumerator.MoveNext())
            {
                ZipBuffProduct current = enumerator.Current;
                if (current.ProductQuantity.IsNotEmpty)
                    assetTransactionManager.StoreClearedProduct(current.ProductQuantity);
            }
            m_quantityInOutputBuffer = Quantity.Zero;
            m_outputBuffer.Clear();
        }

        protected override void OnDestroy()
        {
            // Products are cleared before base destruction so they are stored rather than lost
            // with the entity.
            clearAllProducts();
            base.OnDestroy();
        }

        public static void Serialize(ThroughputDisplay value, BlobWriter writer)
        {
            if (writer.TryStartClassSerialization(value))
                writer.EnqueueDataSerialization(value, s_serializeDataDelayedAction);
        }

        /// <summary>
        /// Field order here must match DeserializeData exactly, since the reader consumes values in
        /// sequence.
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
            writer.WriteGeneric<ISimLoopEvents>(m_simLoopEvents);
            TransportsManager.Serialize(m_transportsManager, writer);
            ImmutableArray<IoPort>.Serialize(Ports, writer);
            writer.WriteGeneric<ThroughputDisplayProto>(Prototype);
            Queueue<Quantity>.Serialize(m_transferHistory, writer);
            Quantity.Serialize(m_totalTransferred, writer);
            AngleDegrees1f.Serialize(m_displayAngle, writer);
        }

        public static ThroughputDisplay Deserialize(BlobReader reader)
        {
            if (reader.TryStartClassDeserialization(out ThroughputDisplay value))
                reader.EnqueueDataDeserialization(value, s_deserializeDataDelayedAction);
            return value;
        }

        protected override void DeserializeData(BlobReader reader)
        {
            base.DeserializeData(reader);
            m_delay = Duration.Deserialize(reader);
            // Fields that are readonly or have private setters are assigned by name, so renaming
            // them requires changing these strings too.
            reader.SetField(this, "m_inputBuffer", reader.ReadArray<ProductQuantity>());
            m_lastUsedInputPortIndex = reader.ReadInt();
            m_lastUsedOutputPortIndex = reader.ReadInt();
            m_maxBufferSize = Quantity.Deserialize(reader);
            reader.SetField(this, "m_outputBuffer", Queueue<ZipBuffProduct>.Deserialize(reader));
            m_quantityInInputBuffer = Quantity.Deserialize(reader);
            m_quantityInOutputBuffer = Quantity.Deserialize(reader);
            reader.SetField(this, "m_simLoopEvents", reader.ReadGenericAs<ISimLoopEvents>());
            reader.SetField(this, "m_transportsManager", TransportsManager.Deserialize(reader));
            Ports = ImmutableArray<IoPort>.Deserialize(reader);
            reader.SetField(this, "Prototype", reader.ReadGenericAs<ThroughputDisplayProto>());
            // Schedules initialize to rebuild the unsaved port caches once loading finishes.
            reader.RegisterInitAfterLoad(this, "initialize", InitPriority.Normal);
            reader.SetField(this, "m_transferHistory", Queueue<Quantity>.Deserialize(reader));
            m_totalTransferred = Quantity.Deserialize(reader);
            // The angle is read only from saves at or above this version; otherwise the field is
            // left unread.
            if (ModSettingsDb.Instance.LoadedSaveVersion >= 113)
            {
                m_displayAngle = AngleDegrees1f.Deserialize(reader);
            }
        }

        /// <summary>
        /// Delayed actions let the writer and reader call the instance SerializeData and
        /// DeserializeData after the class header has been handled.
        /// </summary>
        static ThroughputDisplay()
        {
            s_serializeDataDelayedAction = (obj, writer) => ((ThroughputDisplay)obj).SerializeData(writer);
            s_deserializeDataDelayedAction = (obj, reader) => ((ThroughputDisplay)obj).DeserializeData(reader);
        }
    }
}
