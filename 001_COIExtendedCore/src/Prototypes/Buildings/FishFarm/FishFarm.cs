/*
 * Runs a fish farm building that catches two configurable fish products, optionally speeds up its
 * catch with a bait product, and pushes the fish out through named output ports. Each simulation
 * tick, SimUpdate works out a State, runs or pauses the animation, and sends buffered fish to
 * connected ports. A daily calendar callback, ProcessDailyAccumulation, adds fractional catch to
 * per-fish accumulators, stores whole units in the output buffers and consumes bait. Changing the
 * bait or a fish type empties the old buffer into global storage and builds a new buffer that is
 * registered with the logistics helper. The cloneable config copies the bait flag and all three
 * product ids.
 */
using System;
using Mafi;
using Mafi.Collections;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core;
using Mafi.Core.Economy;
using Mafi.Core.Entities;
using Mafi.Core.Entities.Animations;
using Mafi.Core.Entities.Priorities;
using Mafi.Core.Entities.Static;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Entities.Validators;
using Mafi.Core.Factory;
using Mafi.Core.Game;
using Mafi.Core.Notifications;
using Mafi.Core.Population;
using Mafi.Core.Ports;
using Mafi.Core.Ports.Io;
using Mafi.Core.Products;
using Mafi.Core.Simulation;
using Mafi.Core.Terrain;
using Mafi.Core.Vehicles;
using Mafi.Core.Mods;
using Mafi.Localization;
using Mafi.Serialization;
using Mafi.Core.Prototypes;


namespace COIExtended.Core.Prototypes.Buildings.FishFarm {
	[GenerateSerializer]
	public partial class FishFarm : LayoutEntity, IEntityWithWorkers, IEntityWithGeneralPriority, IUpgradableEntity, IEntityWithLogisticsControl, IEntityWithPorts, IAnimatedEntity, IEntityWithSimUpdate, IEntityWithCloneableConfig {
		public const int SAME_FISH_PENALTY_RATE = 70;
		private FishFarmProto m_proto;
		private readonly ICalendar m_calendar;
		private readonly IProductsManager m_productsManager;
		private readonly IVehicleBuffersRegistry m_vehicleBuffersRegistry;
		private readonly AutoBufferLogisticsHelper m_autoLogisticsHelper;
		private ProductBuffer m_baitInputBuffer;
		/// <summary>
		/// Bait the farm owes but has not yet removed; whole units are taken from the bait buffer
		/// once this reaches one, and any fraction carries over to later days.
		/// </summary>
		private PartialQuantity m_partialBaitConsumed;
		private GlobalOutputBuffer m_fishTypeABuffer;
		private GlobalOutputBuffer m_fishTypeBBuffer;
		/// <summary>
		/// Fractional catch carried between days, so monthly rates that do not divide evenly by
		/// DAYS_PER_MONTH are still produced in full over time.
		/// </summary>
		private PartialQuantity m_fishTypeAPartialAccumulation;
		private PartialQuantity m_fishTypeBPartialAccumulation;
		private ImmutableArray<IProductBuffer> m_outputBuffers;
		private bool m_isBaitEnabled;
		private EntityNotificator m_baitNotif;
		private AnimationStatesProvider m_animationStatesProvider;
		/// <summary>
		/// Turns monthly catch rates into daily steps: 45 per month gives 1.5 added each day.
		/// </summary>
		private const int DAYS_PER_MONTH = 30;
		public const int MONTHS_OF_FISH_TO_STORE = 18;
		public const int MINIMUM_BUFFER_SIZE_FOR_FISH = 200;

		public IProtoWithUpgrade UpgradableProto => Prototype;

		[DoNotSave(0, null)]
		public new FishFarmProto Prototype {
			get => m_proto;
			private set {
				m_proto = value;
				base.Prototype = value;
			}
		}

		public override bool CanBePaused => true;

		public State CurrentState { get; private set; }

		int IEntityWithWorkers.WorkersNeeded => Prototype.Costs.Workers;

		[DoNotSave(0, null)]
		bool IEntityWithWorkers.HasWorkersCached { get; set; }

		public ImmutableArray<AnimationParams> AnimationParams => Prototype.AnimationParams;

		public AnimationStatesProvider AnimationStatesProvider {
			get => m_animationStatesProvider;
			private set => m_animationStatesProvider = value;
		}

		public IProductBuffer BaitInputBuffer => m_baitInputBuffer;

		public IProductBuffer FishTypeABuffer => m_fishTypeABuffer;

		public IProductBuffer FishTypeBBuffer => m_fishTypeBBuffer;

		public Quantity FishTypeAStock => m_fishTypeABuffer.Quantity;
		public Quantity FishTypeBStock => m_fishTypeBBuffer.Quantity;

		public bool IsBaitEnabled {
			get => m_isBaitEnabled;
			// Setting the flag also adds the bait buffer to, or removes it from, automatic
			// logistics.
			set {
				m_isBaitEnabled = value;
				UpdateBaitLogisticsState();
			}
		}

		/// <summary>
		/// Logistics modes can only be changed when the building has ports; without ports both
		/// modes read as NormalAll.
		/// </summary>
		public bool CanDisableLogisticsInput => base.Ports.Length > 0;
		public bool CanDisableLogisticsOutput => base.Ports.Length > 0;
		public EntityLogisticsMode LogisticsInputMode => (base.Ports.Length > 0)
				? m_autoLogisticsHelper.LogisticsInputMode
				: EntityLogisticsMode.NormalAll;
		public EntityLogisticsMode LogisticsOutputMode => (base.Ports.Length > 0)
				? m_autoLogisticsHelper.LogisticsOutputMode
				: EntityLogisticsMode.NormalAll;

		public ImmutableArray<IProductBuffer> OutputBuffers {
			get => m_outputBuffers;
			private set => m_outputBuffers = value;
		}

		public void ToggleBaitUsage() {
			IsBaitEnabled = !IsBaitEnabled;
		}

		void IEntityWithSimUpdate.SimUpdate() {
			// The state is worked out first because both the animation choice below and the daily
			// accumulation read CurrentState.
			CurrentState = UpdateState();

			if (CurrentState.Equals(State.Working) ||
				CurrentState.Equals(State.LowCatchRate) ||
				CurrentState.Equals(State.FullOutput)
			) {
				AnimationStatesProvider.Step(Percent.Hundred, Percent.Zero);
			} else {
				AnimationStatesProvider.Pause();
			}
			if (IsEnabled) {
				TrySendBuffersToOutput();
			}
		}

		/// <summary>
		/// Checks run in priority order, so a paused farm reports Paused even when workers are
		/// missing. FullOutput needs both fish buffers full; with only one full the state stays
		/// Working or LowCatchRate. LowCatchRate covers bait being switched off or the bait buffer
		/// being empty.
		/// </summary>
		private State UpdateState() {
			if (!IsEnabledNowIgnoreUpgrade) {
				return State.Paused;
			} else if (Entity.IsMissingWorkers(this)) {
				return State.MissingWorkers;
			} else if (m_fishTypeABuffer.IsFull && m_fishTypeBBuffer.IsFull) {
				return State.FullOutput;
			} else if (!m_isBaitEnabled || !m_baitInputBuffer.Quantity.IsPositive) {
				return State.LowCatchRate;
			} else {
				return State.Working;
			}
		}

		/// <summary>
		/// Produces only in Working or LowCatchRate. With 45 per month, day one reaches 1.5, stores
		/// 1 and keeps 0.5; day two reaches 2.0, stores 2 and keeps 0.
		/// </summary>
		private void ProcessDailyAccumulation() {
			if (CurrentState == State.Working || CurrentState == State.LowCatchRate) {
				m_fishTypeAPartialAccumulation += FishTypeAActualCatchPerMonth / DAYS_PER_MONTH;
				m_fishTypeBPartialAccumulation += FishTypeBActualCatchPerMonth / DAYS_PER_MONTH;

				// The test is strictly greater than one, so an accumulator at exactly 1.0 waits
				// until the next day's increment.
				if (m_fishTypeAPartialAccumulation > PartialQuantity.One) {
					Quantity storedA;
					// When fish A is the same product as the bait, the catch goes into the bait
					// buffer while it has room, so the farm feeds itself. Otherwise the catch goes
					// to the fish A output buffer.
					if (
						IsBaitEnabled && 
						m_baitInputBuffer.Product.Id == m_fishTypeABuffer.Product.Id && 
						m_baitInputBuffer.CanStore(m_fishTypeAPartialAccumulation.IntegerPart)
					) {
						storedA = m_baitInputBuffer.StoreAsMuchAsReturnStored(m_fishTypeAPartialAccumulation.IntegerPart);
					} else {
						storedA = m_fishTypeABuffer.StoreAsMuchAsReturnStored(m_fishTypeAPartialAccumulation.IntegerPart);
					}
					if (storedA.IsPositive) {
						m_fishTypeAPartialAccumulation -= storedA.AsPartial;
 						m_productsManager.ProductCreated(m_fishTypeABuffer.Product, storedA, CreateReason.LocalProduction);
					} else {
						// Buffer is full, keep the partial accumulation capped to avoid overflow
						m_fishTypeAPartialAccumulation = PartialQuantity.One;
					}
				}
				if (m_fishTypeBPartialAccumulation > PartialQuantity.One) {
					Quantity storedB;
					if (
						IsBaitEnabled && 
						m_baitInputBuffer.Product.Id == m_fishTypeBBuffer.Product.Id && 
						m_baitInputBuffer.CanStore(m_fishTypeBPartialAccumulation.IntegerPart)
					) {
						storedB = m_baitInputBuffer.StoreAsMuchAsReturnStored(m_fishTypeBPartialAccumulation.IntegerPart);
					} else {
						storedB = m_fishTypeBBuffer.StoreAsMuchAsReturnStored(m_fishTypeBPartialAccumulation.IntegerPart);
					}
					if (storedB.IsPositive) {
						m_fishTypeBPartialAccumulation -= storedB.AsPartial;
 						m_productsManager.ProductCreated(m_fishTypeBBuffer.Product, storedB, CreateReason.LocalProduction);
					} else {
						// Buffer is full, keep the partial accumulation capped to avoid overflow
						m_fishTypeBPartialAccumulation = PartialQuantity.One;
					}
				}

				// Bait is used up each producing day while bait is enabled and in stock, whatever
				// the catch was.
				if (IsBaitEnabled && m_baitInputBuffer.Quantity.IsPositive) {
					m_partialBaitConsumed += Prototype.BaitPerDay;
					if (m_partialBaitConsumed >= PartialQuantity.One) {
						Quantity consumed = m_baitInputBuffer.RemoveAsMuchAs(m_partialBaitConsumed.IntegerPart);
						if (consumed.IsPositive) {
							m_partialBaitConsumed -= consumed.AsPartial;
							m_productsManager.ProductDestroyed(m_baitInputBuffer.Product, consumed, DestroyReason.ConsumedInProduction);
						}
					}
				}

			}
		}

		/// <summary>
		/// Old bait goes back to global storage through the asset transaction manager. The new
		/// empty buffer joins logistics only if bait is enabled.
		/// </summary>
		public void SetNewBaitType(ProductProto product) {
			// Don't do anything if it's the same product
			if (product == m_baitInputBuffer.Product) return;

			// Remove buffer from input
			m_autoLogisticsHelper.TryRemoveInputBuffer(m_baitInputBuffer);

			ProductProto productProto = m_baitInputBuffer.Product;
			Quantity quantity = m_baitInputBuffer.Clear();
			base.Context.AssetTransactionManager.StoreProduct(new ProductQuantity(productProto, quantity));
			m_baitInputBuffer = new ProductBuffer(this.Prototype.BaitBufferCapacity, product);

			UpdateBaitLogisticsState();
		}

		/// <summary>
		/// SendAsMuchAs returns the part the port did not take, so the sent amount is ready minus
		/// that remainder. For example, with 10 ready and 4 returned, 6 are removed from the
		/// buffer.
		/// </summary>
		private void TrySendBuffersToOutput() {
			if (m_fishTypeABuffer.IsEmpty && m_fishTypeBBuffer.IsEmpty) {
				return;
			}
			var enumerator = base.ConnectedOutputPorts.GetEnumerator();
			while (enumerator.MoveNext()) {
				var current = enumerator.Current;
				// Ports are matched by the names set in the proto, so each fish type leaves only
				// through its own port.
				if (current.Name == m_proto.FishTypeAOutputPortName) {
					Quantity readyA = m_fishTypeABuffer.Quantity;
					if (readyA.IsPositive) {
						Quantity sentA = readyA - current.SendAsMuchAs(
							m_fishTypeABuffer.Product.WithQuantity(readyA)
						);
						if (sentA.IsPositive) {
							m_fishTypeABuffer.RemoveExactly(sentA);
							m_autoLogisticsHelper.OnProductSentToPort(m_fishTypeABuffer);
						}
					}
				} else if (current.Name == m_proto.FishTypeBOutputPortName) {
					Quantity readyB = m_fishTypeBBuffer.Quantity;
					if (readyB.IsPositive) {
						Quantity sentB = readyB - current.SendAsMuchAs(
							m_fishTypeBBuffer.Product.WithQuantity(readyB)
						);
						if (sentB.IsPositive) {
							m_fishTypeBBuffer.RemoveExactly(sentB);
							m_autoLogisticsHelper.OnProductSentToPort(m_fishTypeBBuffer);
						}
					}
				}
			}
		}

		/// <summary>
		/// The return value is the quantity not accepted. The whole amount is refused while the
		/// farm is disabled or bait is off, and anything not matching the configured bait is
		/// refused too.
		/// </summary>
		Quantity IEntityWithPorts.ReceiveAsMuchAsFromPort(ProductQuantity pq, IoPortToken sourcePort) {
			if (base.IsNotEnabled || !m_isBaitEnabled) {
				return pq.Quantity;
			}

			bool isInputPort = sourcePort.Name == m_proto.BaitInputPortLoose || sourcePort.Name == m_proto.BaitInputPortUnit;
			if (isInputPort) {
				// Accept product if it matches the configured bait product
				if (pq.Product == m_baitInputBuffer.Product) {
					m_autoLogisticsHelper.OnProductReceivedFromPort(m_baitInputBuffer);
					// StoreAsMuchAs returns what did not fit, which keeps to the not-accepted
					// return rule above.
					return m_baitInputBuffer.StoreAsMuchAs(pq);
				}

				// Reject product that doesn't match configured bait product
				Log.Info($"Rejecting '{pq.Product}' on port '{sourcePort.Name}' - buffer is configured for '{m_baitInputBuffer.Product}'");
				return pq.Quantity;
			}

			// Any port other than the two bait inputs accepts nothing.
			Log.Warning($"Unexpected input product '{pq.Product}' on fish farm port '{sourcePort.Name}'");
			return pq.Quantity;
		}

		public override EntityValidationResult CanStartDeconstruction() {
			// Allow deconstruction even if buffers are not empty - we'll clear them
			return EntityValidationResult.Success;
		}

		protected override void OnDestroy() {
			// The contents of all three buffers are destroyed, not returned, and the daily
			// callback is unsubscribed before base teardown.
			IAssetTransactionManager assetTransactionManager = base.Context.AssetTransactionManager;
			assetTransactionManager.ClearAndDestroyBuffer(this.m_baitInputBuffer);
			assetTransactionManager.ClearAndDestroyBuffer(this.m_fishTypeABuffer);
			assetTransactionManager.ClearAndDestroyBuffer(this.m_fishTypeBBuffer);
			this.m_calendar.NewDay.Remove(this, ProcessDailyAccumulation);
			base.OnDestroy();
		}

		/// <summary>
		/// A dry run only checks that the new proto is a FishFarmProto. A real run swaps the
		/// prototype alone, so the existing buffers keep their capacities.
		/// </summary>
		bool IUpgradableEntity.TryReplaceSelf(IProtoWithUpgrade newProto, bool dryRun, out LocStrFormatted errorMessage) {
			errorMessage = LocStrFormatted.Empty;
			FishFarmProto newFishingDockProto = newProto as FishFarmProto;
			if ((object)newFishingDockProto == null) {
				return false;
			}
			if (!dryRun) {
				this.Prototype = newFishingDockProto;
			}
			return true;
		}

		public void SetLogisticsInputMode(EntityLogisticsMode mode) {
			m_autoLogisticsHelper.SetLogisticsInputMode(mode);
			// Changing a mode can change logistics registration, so the bait buffer's membership
			// is checked again against the bait flag.
			UpdateBaitLogisticsState();
		}

		public void SetLogisticsOutputMode(EntityLogisticsMode mode) {
			m_autoLogisticsHelper.SetLogisticsOutputMode(mode);
			UpdateBaitLogisticsState();
		}

		/// <summary>
		/// Keeps the bait buffer in automatic logistics only while bait is enabled.
		/// </summary>
		private void UpdateBaitLogisticsState() {
			if (!IsBaitEnabled) {
				m_autoLogisticsHelper.TryRemoveInputBuffer(m_baitInputBuffer);
			} else {
				m_autoLogisticsHelper.TryAddInputBuffer(m_baitInputBuffer);
			}
		}

		/// <summary>
		/// Products are stored as ids and looked up again in ApplyConfig.
		/// </summary>
		void IEntityWithCloneableConfig.AddToConfig(EntityConfigData data) {
			data.SetIsBaitEnabled(m_isBaitEnabled);
			data.SetBaitProduct(m_baitInputBuffer.Product.Id);
			data.SetFishTypeA(m_fishTypeABuffer.Product.Id);
			data.SetFishTypeB(m_fishTypeBBuffer.Product.Id);
		}

		/// <summary>
		/// Applies the config only to the same entity type. The bait flag is set before the bait
		/// product because SetNewBaitType reads it to decide logistics membership. Ids not found in
		/// ProtosDb are skipped.
		/// </summary>
		void IEntityWithCloneableConfig.ApplyConfig(EntityConfigData data) {
			if (GetType() != data.EntityType) return;

			var isBaitEnabledOpt = data.GetIsBaitEnabled();
			if (isBaitEnabledOpt.HasValue) {
				IsBaitEnabled = isBaitEnabledOpt.Value;
			}

			var baitProdOpt = data.GetBaitProduct();
			if (baitProdOpt.HasValue && base.Context.ProtosDb.TryGetProto<ProductProto>(baitProdOpt.Value, out ProductProto baitProd)) {
				SetNewBaitType(baitProd);
			}

			var fishAOpt = data.GetFishTypeA();
			if (fishAOpt.HasValue && base.Context.ProtosDb.TryGetProto<ProductProto>(fishAOpt.Value, out ProductProto prodA)) {
				SetNewFishType(prodA, FishFarmSetFishTypeCmd.FishOutputSlot.TypeA);
			}

			var fishBOpt = data.GetFishTypeB();
			if (fishBOpt.HasValue && base.Context.ProtosDb.TryGetProto<ProductProto>(fishBOpt.Value, out ProductProto prodB)) {
				SetNewFishType(prodB, FishFarmSetFishTypeCmd.FishOutputSlot.TypeB);
			}
		}
		/// <summary>
		/// Does nothing for the same product. It refuses a fish whose MinimumTier is above this
		/// dock's tier. Otherwise it returns the old contents to global storage and swaps in a new
		/// buffer.
		/// </summary>
		public void SetNewFishType(ProductProto fishProduct, FishFarmSetFishTypeCmd.FishOutputSlot outputSlot) {
			GlobalOutputBuffer selectedBuffer = (outputSlot == FishFarmSetFishTypeCmd.FishOutputSlot.TypeA) ? m_fishTypeABuffer : m_fishTypeBBuffer;

			// Don't do anything if it's the same product
			if (fishProduct == selectedBuffer.Product) return;

			var fishingProductParam = fishProduct.GetParam<FishingProductParam>().Value;
			if (fishingProductParam.MinimumTier > Prototype.TierData.TierNumberForUi) {
				Log.Warning($"Fish {fishProduct.Id} requires tier {fishingProductParam.MinimumTier}, current dock is tier {Prototype.TierData.TierNumberForUi}");
				return;
			}

			// Remove buffer from output
			m_autoLogisticsHelper.TryRemoveOutputBuffer(selectedBuffer);

			Quantity quantity = selectedBuffer.Clear();
			base.Context.AssetTransactionManager.StoreProduct(new ProductQuantity(selectedBuffer.Product, quantity));

			PartialQuantity catchPerMonth = this.CalculateScaledCatchRate(fishProduct);
			// Capacity is twelve months of the scaled catch, without the bait multiplier, with a
			// floor of 150. For example, 20 per month gives 240, and 10 per month gives 120, which
			// is raised to 150.
			Quantity desiredBufferAmount = (catchPerMonth * 12).ToQuantityRounded().Max((150).Quantity());
			GlobalOutputBuffer newFishBuffer = new GlobalOutputBuffer(desiredBufferAmount, fishProduct, m_productsManager, 15, this);
			// The output priority provider is read from the logistics helper by its private member
			// name, so the new buffer gets the same vehicle priority as the rest of the building.
			IOutputBufferPriorityProvider priorityForOutputs = m_autoLogisticsHelper.GetPrivateProperty<IOutputBufferPriorityProvider>("m_priorityForOutputs");
			if (outputSlot == FishFarmSetFishTypeCmd.FishOutputSlot.TypeA) {
				m_fishTypeABuffer = newFishBuffer;
				m_vehicleBuffersRegistry.TryRegisterOutputBuffer(this, m_fishTypeABuffer, priorityForOutputs);
			} else {
				m_fishTypeBBuffer = newFishBuffer;
				m_vehicleBuffersRegistry.TryRegisterOutputBuffer(this, m_fishTypeBBuffer, priorityForOutputs);
			}
			m_autoLogisticsHelper.TryAddOutputBuffer(newFishBuffer);
			// OutputBuffers is rebuilt so it points at the current A and B buffers.
			OutputBuffers = ImmutableArray.Create<IProductBuffer>(m_fishTypeABuffer, m_fishTypeBBuffer);
		}

		/// <summary>
		/// The catch used for daily production is the scaled rate with the bait multiplier applied
		/// on top.
		/// </summary>
		public PartialQuantity FishTypeAActualCatchPerMonth => ApplyBaitMultiplier(CalculateScaledCatchRate(m_fishTypeABuffer.Product));
		public PartialQuantity FishTypeBActualCatchPerMonth => ApplyBaitMultiplier(CalculateScaledCatchRate(m_fishTypeBBuffer.Product));

		/// <summary>
		/// Only Working and LowCatchRate produce fish. FullOutput still runs the animation, but
		/// nothing is caught.
		/// </summary>
		public enum State {
			Paused,
			Working,
			MissingWorkers,
			FullOutput,
			LowCatchRate
		}
	}
}
