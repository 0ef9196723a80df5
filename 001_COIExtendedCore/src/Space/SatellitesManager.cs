/*
 * Tracks the player's satellites through three stages: rocket delivery into orbit storage,
 * deployment into the network, and loss through periodic maintenance. It also divides their output
 * among receiver entities. Rocket launches add to storage, and TryDeploySatellites moves
 * satellites into the deployed counts; those counts and the shared network health drive power and
 * computing output. Receiver entities are registered when enabled and unregistered when disabled
 * or removed. Each receiver gets a ReceiverAllocation, which must become aligned by a random roll
 * before it is handed a share by priority. A daily calendar callback runs alignment checks and,
 * every maintenance interval, losses, relay regeneration, discovery progress and a full
 * reallocation; state is saved by hand-written serializers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using COIExtended.Core.UserSettings;
using Mafi;
using Mafi.Collections;
using Mafi.Core;
using Mafi.Core.Entities;
using Mafi.Core.Factory.Transports;
using Mafi.Core.Products;
using Mafi.Core.Simulation;
using Mafi.Core.SpaceProgram;
using Mafi.Serialization;

namespace COIExtended.Core.Space {
	/// <summary>
	/// Serialized through the Serialize and Deserialize members below. The constructor subscribes
	/// to calendar, entity and rocket events, and Dispose removes the same four subscriptions.
	/// </summary>
	[GlobalDependency(RegistrationMode.AsSelf)]
	[GenerateSerializer]
	public class SatellitesManager {
		private readonly Mafi.Core.Simulation.ICalendar m_calendar;
		private readonly IEntitiesManager m_entitiesManager;
		private readonly IRocketLaunchManager m_rocketLaunchManager;
		/// <summary>
		/// Source of the simulation random generator. After a load it is filled in through
		/// RegisterResolvedMember rather than read from the saved data.
		/// </summary>
		private readonly RandomProvider m_randomProvider;
		/// <summary>
		/// Not saved. It is created on the first alignment roll, so a loaded manager gets a fresh
		/// generator from m_randomProvider.
		/// </summary>
		[DoNotSave(0, null)]
		private IRandom m_random;

		/// <summary>
		/// Satellites in orbit and counted for output, keyed by type. The constructor and
		/// initAfterLoad give every enum value an entry, starting at zero.
		/// </summary>
		[DoNotSaveCreateNewOnLoad("new Dict<SatelliteType, int>()")]
		private readonly Dict<SatelliteType, int> m_deployedSatellites;

		/// <summary>
		/// Satellites delivered by rockets but not yet deployed. They add nothing to output until
		/// TryDeploySatellites moves them.
		/// </summary>
		[DoNotSaveCreateNewOnLoad("new Dict<SatelliteType, int>()")]
		private readonly Dict<SatelliteType, int> m_storedSatellites;

		/// <summary>
		/// Counts day callbacks since the last maintenance run and is reset to zero after each run.
		/// </summary>
		private int m_daysSinceLastMaintenance;
		/// <summary>
		/// Shared multiplier on power output, computing output and alignment chance. Deployment and
		/// relay regeneration cap it at 1; removals and decay floor it at 0.
		/// </summary>
		private float m_totalNetworkHealth = 1.0f;
		/// <summary>
		/// Accumulates during maintenance runs. When it reaches DISCOVERY_THRESHOLD the threshold
		/// is subtracted and the remainder carries over.
		/// </summary>
		private float m_discoveryProgress;
		private int m_daysSinceLastDiscovery;
		/// <summary>
		/// Discoveries earned but not yet used. It is capped at MAX_PENDING_DISCOVERIES when earned
		/// and decremented by TryConsumeDiscovery.
		/// </summary>
		private int m_pendingDiscoveries;

		/// <summary>
		/// One allocation per registered receiver entity, holding its type, capacities, priority,
		/// alignment and current share.
		/// </summary>
		[DoNotSaveCreateNewOnLoad("new Dict<EntityId, ReceiverAllocation>()")]
		private readonly Dict<EntityId, ReceiverAllocation> m_receiverAllocations;

		/// <summary>
		/// Index of receiver ids per satellite type, used to find which allocations share a type's
		/// output. It is kept in step with m_receiverAllocations by registerReceiver,
		/// unregisterReceiver and rebuildReceiverLists.
		/// </summary>
		[DoNotSaveCreateNewOnLoad("new Dict<SatelliteType, LystStruct<EntityId>>()")]
		private readonly Dict<SatelliteType, LystStruct<EntityId>> m_receiversByType;

		/// <summary>
		/// Counts calls to processAlignmentChecks, which runs once per day callback, so rolls
		/// happen every ALIGNMENT_CHECK_INTERVAL days.
		/// </summary>
		private int m_alignmentTickCounter;

		private const int ALIGNMENT_CHECK_INTERVAL = 30;
		/// <summary>
		/// Base chance per roll, scaled by network health: at health 0.5 a receiver aligns with
		/// probability 0.3 × 0.5 = 0.15.
		/// </summary>
		private const float ALIGNMENT_CHANCE_PER_RECEIVER = 0.3f;

		/// <summary>
		/// Raised from deploySatellites, removeSatellites and addStoredSatellites with the type and
		/// the count actually changed.
		/// </summary>
		public event Action<SatelliteType, int>? OnSatellitesDeployed;
		public event Action<SatelliteType, int>? OnSatellitesRemoved;
		public event Action<SatelliteType, int>? OnSatellitesStored;
		public event Action<float>? OnNetworkHealthChanged;
		/// <summary>
		/// Carries the rounded expected failure count from a maintenance run.
		/// </summary>
		public event Action<int>? OnSatellitesLost;
		public event Action? OnNetworkCritical;
		public event Action<EntityId, SatelliteType>? OnReceiverAligned;
		public event Action<EntityId, SatelliteType>? OnReceiverDisconnected;
		public event Action? OnAllocationChanged;
		public event Action? OnLocationDiscovered;

		/// <summary>
		/// Sums over all types; the deployed dictionary holds a zero entry per type, so empty types
		/// add nothing.
		/// </summary>
		public int TotalSatellitesDeployed => m_deployedSatellites.Values.Sum();
		public int TotalSatellitesStored => m_storedSatellites.Values.Sum();
		public int TotalSatellites => TotalSatellitesDeployed + TotalSatellitesStored;
		public float DiscoveryProgress => m_discoveryProgress;
		public int PendingDiscoveries => m_pendingDiscoveries;
		public int DaysSinceLastDiscovery => m_daysSinceLastDiscovery;
		public bool CanDiscoverLocation => m_pendingDiscoveries > 0;

		/// <summary>
		/// Sums the output of every deployed type except supercomputers, which produce computing
		/// instead.
		/// </summary>
		public Electricity TotalPowerOutput {
			get {
				if (TotalSatellitesDeployed == 0)
					return Electricity.Zero;

				float total = 0f;

				foreach (var kvp in m_deployedSatellites) {
					if (kvp.Value == 0 || kvp.Key == SatelliteType.Supercomputer)
						continue;

					// Each satellite gives base power times its type's multiplier, then efficiency
					// and network health scale the whole type.
					float basePower = SatellitesConstants.BASE_POWER_PER_SATELLITE.Value * SatellitesConstants.POWER_MULTIPLIER[kvp.Key];
					float typeOutput = kvp.Value * basePower * SatellitesConstants.BASE_EFFICIENCY_PER_SATELLITE * m_totalNetworkHealth;

					// Solar satellites lose the CLOUD_COVER_LOSS fraction; other power types are
					// not reduced.
					if (kvp.Key == SatelliteType.SolarPower) {
						typeOutput *= 1f - SatellitesConstants.CLOUD_COVER_LOSS;
					}

					total += typeOutput;
				}

				// Rounding happens once on the float sum, so the result can differ from adding
				// GetAvailablePowerForType per type. Two types at 10.4 each give 21 here, but 10 +
				// 10 = 20 there.
				return new Electricity(total.RoundToInt());
			}
		}

		public Computing TotalComputingOutput {
			get {
				int superCount = m_deployedSatellites.GetValueOrDefault(SatelliteType.Supercomputer);
				if (superCount == 0)
					return Computing.Zero;

				float baseOutput = superCount * SatellitesConstants.COMPUTING_PER_SUPERCOMPUTER.Value;
				float output = baseOutput * SatellitesConstants.COMPUTING_EFFICIENCY * m_totalNetworkHealth;
				// Output grows with fleet size: 2000 supercomputers multiply output by 1 + 2 ×
				// COMPUTING_SCALE_BONUS_PER_1000, and below 1000 the bonus is a fraction of that.
				float scaleBonus = 1f + (superCount / 1000f) * SatellitesConstants.COMPUTING_SCALE_BONUS_PER_1000;
				output *= scaleBonus;

				return new Computing(output.RoundToInt());
			}
		}

		/// <summary>
		/// Same formula as one term of TotalPowerOutput, but rounded per type. This is the budget
		/// that recalculateAllocationsForType shares among that type's receivers.
		/// </summary>
		public Electricity GetAvailablePowerForType(SatelliteType type) {
			if (type == SatelliteType.Supercomputer || !m_deployedSatellites.TryGetValue(type, out int count) || count == 0)
				return Electricity.Zero;

			float basePower = SatellitesConstants.BASE_POWER_PER_SATELLITE.Value * SatellitesConstants.POWER_MULTIPLIER[type];
			float output = count * basePower * SatellitesConstants.BASE_EFFICIENCY_PER_SATELLITE * m_totalNetworkHealth;

			if (type == SatelliteType.SolarPower) {
				output *= 1f - SatellitesConstants.CLOUD_COVER_LOSS;
			}

			return new Electricity(output.RoundToInt());
		}

		/// <summary>
		/// Only supercomputers produce computing; the formula matches TotalComputingOutput.
		/// </summary>
		public Computing GetAvailableComputingForType(SatelliteType type) {
			if (type != SatelliteType.Supercomputer)
				return Computing.Zero;

			int superCount = m_deployedSatellites.GetValueOrDefault(SatelliteType.Supercomputer);
			if (superCount == 0)
				return Computing.Zero;

			float baseOutput = superCount * SatellitesConstants.COMPUTING_PER_SUPERCOMPUTER.Value;
			float output = baseOutput * SatellitesConstants.COMPUTING_EFFICIENCY * m_totalNetworkHealth;
			float scaleBonus = 1f + (superCount / 1000f) * SatellitesConstants.COMPUTING_SCALE_BONUS_PER_1000;
			output *= scaleBonus;

			return new Computing(output.RoundToInt());
		}

		/// <summary>
		/// Sums the AllocatedPower stored on the allocations of every receiver listed for the type,
		/// whether aligned or not.
		/// </summary>
		public Electricity GetAllocatedPowerForType(SatelliteType type) {
			if (type == SatelliteType.Supercomputer)
				return Electricity.Zero;

			if (!m_receiversByType.TryGetValue(type, out LystStruct<EntityId> receivers))
				return Electricity.Zero;

			int totalAllocated = 0;
			for (int i = 0; i < receivers.Count; i++) {
				if (m_receiverAllocations.TryGetValue(receivers[i], out ReceiverAllocation allocation)) {
					totalAllocated += allocation.AllocatedPower.Value;
				}
			}

			return new Electricity(totalAllocated);
		}

		public Computing GetAllocatedComputingForType(SatelliteType type) {
			if (type != SatelliteType.Supercomputer)
				return Computing.Zero;

			if (!m_receiversByType.TryGetValue(type, out LystStruct<EntityId> receivers))
				return Computing.Zero;

			int totalAllocated = 0;
			for (int i = 0; i < receivers.Count; i++) {
				if (m_receiverAllocations.TryGetValue(receivers[i], out ReceiverAllocation allocation)) {
					totalAllocated += allocation.AllocatedComputing.Value;
				}
			}

			return new Computing(totalAllocated);
		}

		/// <summary>
		/// Available budget minus what the type's receivers currently hold.
		/// </summary>
		public Electricity GetUnallocatedPowerForType(SatelliteType type) {
			var available = GetAvailablePowerForType(type);
			var allocated = GetAllocatedPowerForType(type);
			return available - allocated;
		}

		public Computing GetUnallocatedComputingForType(SatelliteType type) {
			var available = GetAvailableComputingForType(type);
			var allocated = GetAllocatedComputingForType(type);
			return available - allocated;
		}

		public float NetworkHealth => m_totalNetworkHealth;

		public int GetStoredCount(SatelliteType type) => m_storedSatellites.GetValueOrDefault(type);
		public int GetDeployedCount(SatelliteType type) => m_deployedSatellites.GetValueOrDefault(type);
		/// <summary>
		/// Returns the live deployed dictionary behind a read-only interface, so later changes show
		/// through to the caller.
		/// </summary>
		public IReadOnlyDictionary<SatelliteType, int> GetAllSatelliteCounts() => m_deployedSatellites;
		public int GetReceiverCount(SatelliteType type) => m_receiversByType.TryGetValue(type, out var receivers) ? receivers.Count : 0;

		/// <summary>
		/// Counts listed receivers of the type whose allocation is aligned; only these take part in
		/// sharing.
		/// </summary>
		public int GetAlignedReceiverCount(SatelliteType type) {
			if (!m_receiversByType.TryGetValue(type, out var receivers))
				return 0;

			int count = 0;
			for (int i = 0; i < receivers.Count; i++) {
				if (m_receiverAllocations.TryGetValue(receivers[i], out var allocation) && allocation.IsAligned) {
					count++;
				}
			}
			return count;
		}

		/// <summary>
		/// Seeds a zero count and an empty receiver list for every enum value, so lookups by type
		/// always find an entry. It then subscribes to the four events that drive this class.
		/// </summary>
		public SatellitesManager(
			Mafi.Core.Simulation.ICalendar calendar,
			IEntitiesManager entitiesManager,
			IRocketLaunchManager rocketLaunchManager,
			RandomProvider randomProvider) {
			m_calendar = calendar;
			m_randomProvider = randomProvider;
			m_entitiesManager = entitiesManager;
			m_rocketLaunchManager = rocketLaunchManager;
			m_deployedSatellites = new Dict<SatelliteType, int>();
			m_storedSatellites = new Dict<SatelliteType, int>();
			m_receiverAllocations = new Dict<EntityId, ReceiverAllocation>();
			m_receiversByType = new Dict<SatelliteType, LystStruct<EntityId>>();
			m_discoveryProgress = 0f;
			m_daysSinceLastDiscovery = 0;
			m_pendingDiscoveries = 0;

			foreach (SatelliteType type in Enum.GetValues(typeof(SatelliteType))) {
				m_deployedSatellites[type] = 0;
				m_storedSatellites[type] = 0;
				m_receiversByType[type] = new LystStruct<EntityId>();
			}

			m_calendar.NewDay.Add(this, onDayPassed);
			m_entitiesManager.EntityEnabledChanged.Add(this, onEntityEnabledChanged);
			m_entitiesManager.EntityRemoved.Add(this, onEntityRemoved);
			m_rocketLaunchManager.RocketLaunched.Add(this, onRocketLaunched);
		}

		/// <summary>
		/// Runs after a load. It adds entries for any enum values the save did not include, then
		/// rebuilds the receiver lists, which are not saved, from live entities.
		/// </summary>
		[InitAfterLoad(InitPriority.AfterSimLoopCreated)]
		private void initAfterLoad() {
			Log.Info("SatellitesManager: Initialized after load");

			foreach (SatelliteType type in Enum.GetValues(typeof(SatelliteType))) {
				if (!m_deployedSatellites.ContainsKey(type)) {
					m_deployedSatellites[type] = 0;
				}
				if (!m_storedSatellites.ContainsKey(type)) {
					m_storedSatellites[type] = 0;
				}
				if (!m_receiversByType.ContainsKey(type)) {
					m_receiversByType[type] = new LystStruct<EntityId>();
				}
			}

			rebuildReceiverLists();
		}

		/// <summary>
		/// Only cargo whose product maps to a satellite type counts. The satellites go into
		/// storage, not into the network.
		/// </summary>
		private void onRocketLaunched(RocketEntity rocket) {
			if (rocket.Cargo.IsEmpty)
				return;

			if (!SATELLITE_PRODUCT_MAP.TryGetValue(rocket.Cargo.Product.Id, out SatelliteType satelliteType))
				return;

			int count = rocket.Cargo.Quantity.Value;
			if (count > 0) {
				addStoredSatellites(satelliteType, count);
				Log.Info($"SatellitesManager: Rocket delivered {count} {satelliteType} satellite(s) to orbit storage");
			}
		}

		/// <summary>
		/// Adds to storage and raises OnSatellitesStored with the amount added, not the new total.
		/// </summary>
		private void addStoredSatellites(SatelliteType type, int count) {
			m_storedSatellites[type] = m_storedSatellites.GetValueOrDefault(type) + count;
			Log.Info($"SatellitesManager: Added {count} {type} satellite(s) to storage. Total stored: {m_storedSatellites[type]}");
			OnSatellitesStored?.Invoke(type, count);
		}

		/// <summary>
		/// Moves satellites from storage into the network. With 5 stored, a request for 7 fails and
		/// leaves storage unchanged; a request for 0 or less fails as well.
		/// </summary>
		public bool TryDeploySatellites(SatelliteType type, int count) {
			if (count <= 0) {
				Log.Warning($"SatellitesManager: Cannot deploy {count} satellites of type {type}");
				return false;
			}

			int available = m_storedSatellites.GetValueOrDefault(type);
			if (available < count) {
				Log.Warning($"SatellitesManager: Cannot deploy {count} satellites of type {type}, only {available} available in storage");
				return false;
			}

			// Storage is lowered before deploySatellites raises its events, so handlers see these
			// satellites counted only once.
			m_storedSatellites[type] = available - count;
			deploySatellites(type, count);
			Log.Info($"SatellitesManager: Deployed {count} {type} satellite(s) from storage to network");
			return true;
		}

		/// <summary>
		/// Uses up one pending discovery; it returns false with nothing changed when none is
		/// pending.
		/// </summary>
		public bool TryConsumeDiscovery() {
			if (m_pendingDiscoveries <= 0)
				return false;
			m_pendingDiscoveries--;
			Log.Info($"SatellitesManager: Discovery consumed. Pending: {m_pendingDiscoveries}");
			return true;
		}

		/// <summary>
		/// Rebuilds the per-type index from entities. It relies on every type key being present,
		/// which initAfterLoad ensures before calling it.
		/// </summary>
		private void rebuildReceiverLists() {
			// Iterates a copy because each cleared list is written back into the dictionary being
			// walked.
			foreach (var kvp in m_receiversByType.ToLyst()) {
				var list = kvp.Value;
				list.Clear();
				m_receiversByType[kvp.Key] = list;
			}

			// The type lists are rebuilt from the enabled receiver entities: a receiver keeps its
			// loaded allocation (and alignment), one without an allocation is registered anew, and
			// allocations of receivers that are gone or disabled are dropped. Then every type is
			// reallocated.
			var enabledReceivers = m_entitiesManager.GetAllEntitiesOfType<ISatelliteReceiverEntity>()
				.Where(r => r.IsEnabled).ToLyst();
			// The keys are copied with ToList before removal, since removing entries while
			// enumerating the dictionary would throw.
			foreach (EntityId goneId in m_receiverAllocations.Keys.Where(id => enabledReceivers.All(r => r.Id != id)).ToList()) {
				m_receiverAllocations.Remove(goneId);
			}
			foreach (var receiver in enabledReceivers) {
				if (m_receiverAllocations.TryGetValue(receiver.Id, out ReceiverAllocation loaded)) {
					// A loaded allocation keeps the type stored in it, even if the entity now
					// reports another receiver type.
					var list = m_receiversByType[loaded.Type];
					list.Add(receiver.Id);
					m_receiversByType[loaded.Type] = list;
				} else {
					// A receiver missing from the save gets a fresh allocation. registerReceiver
					// already recalculates its type, and the full pass below covers the rest.
					registerReceiver(receiver);
				}
			}

			recalculateAllAllocations();
		}

		/// <summary>
		/// Public entry point: null or disabled receivers are refused; otherwise it returns the
		/// result of registerReceiver.
		/// </summary>
		public bool RegisterReceiver(ISatelliteReceiverEntity receiver) {
			return receiver != null && receiver.IsEnabled && registerReceiver(receiver);
		}

		public bool UnregisterReceiver(ISatelliteReceiverEntity receiver) {
			return receiver != null && unregisterReceiver(receiver.Id);
		}

		/// <summary>
		/// Returns the live allocation object wrapped in an Option, or None when the receiver is
		/// not registered.
		/// </summary>
		public Option<ReceiverAllocation> GetReceiverAllocation(EntityId receiverId) {
			return m_receiverAllocations.TryGetValue(receiverId, out ReceiverAllocation alloc)
				? Option.Some(alloc)
				: Option.None;
		}

		/// <summary>
		/// Adds satellites to the network; HighNi, LaserComm and Relay also raise health by their
		/// per-satellite boost, capped at 1. With health 0.9 and a boost of 0.05, deploying 3 gives
		/// min(1, 1.05) = 1.
		/// </summary>
		private void deploySatellites(SatelliteType type, int count) {
			m_deployedSatellites[type] = m_deployedSatellites.GetValueOrDefault(type) + count;

			float newHealth = type switch {
				SatelliteType.HighNi => MafiMath.Min(1.0f, m_totalNetworkHealth + SatellitesConstants.HIGHNI_HEALTH_BOOST * count),
				SatelliteType.LaserComm => MafiMath.Min(1.0f, m_totalNetworkHealth + SatellitesConstants.LASERCOMM_HEALTH_BOOST * count),
				SatelliteType.Relay => MafiMath.Min(1.0f, m_totalNetworkHealth + SatellitesConstants.RELAY_HEALTH_BOOST * count),
				_ => m_totalNetworkHealth
			};
			m_totalNetworkHealth = newHealth;

			Log.Info($"SatellitesManager: Deployed {count} {type} satellite(s). Total deployed: {m_deployedSatellites[type]}, Network Health: {m_totalNetworkHealth:F2}");
			OnSatellitesDeployed?.Invoke(type, count);
			OnNetworkHealthChanged?.Invoke(m_totalNetworkHealth);
			// Only the deployed type is reallocated here.
			recalculateAllocationsForType(type);
		}

		/// <summary>
		/// Removes up to count satellites; asking for more than are deployed removes what there is.
		/// Health drops by HEALTH_LOSS_PER_SATELLITE for each one actually removed, floored at 0.
		/// </summary>
		private void removeSatellites(SatelliteType type, int count) {
			int deployed = m_deployedSatellites.GetValueOrDefault(type);
			int actualRemove = MafiMath.Min(count, deployed);

			m_deployedSatellites[type] = deployed - actualRemove;

			float healthLoss = SatellitesConstants.HEALTH_LOSS_PER_SATELLITE * actualRemove;
			m_totalNetworkHealth = MafiMath.Max(0f, m_totalNetworkHealth - healthLoss);

			Log.Info($"SatellitesManager: Removed {actualRemove} {type} satellite(s). Remaining: {m_deployedSatellites[type]}, Network Health: {m_totalNetworkHealth:F2}");
			OnSatellitesRemoved?.Invoke(type, actualRemove);
			OnNetworkHealthChanged?.Invoke(m_totalNetworkHealth);

			// OnNetworkCritical is raised on every removal that leaves health below the minimum,
			// not only when health first crosses it.
			if (m_totalNetworkHealth < SatellitesConstants.MIN_NETWORK_HEALTH) {
				Log.Warning($"SatellitesManager: Network health critical! {m_totalNetworkHealth:F2} < {SatellitesConstants.MIN_NETWORK_HEALTH:F2}");
				OnNetworkCritical?.Invoke();
			}

			recalculateAllocationsForType(type);
		}

		/// <summary>
		/// Creates a receiver's allocation from the entity's current values. Registering again with
		/// the same type is refused; with a different type, the old allocation is unregistered
		/// first and a new one replaces it.
		/// </summary>
		private bool registerReceiver(ISatelliteReceiverEntity receiver) {
			if (m_receiverAllocations.TryGetValue(receiver.Id, out var existing)) {
				if (existing.Type == receiver.ReceiverType) {
					Log.Warning($"SatellitesManager: Receiver {receiver.Id} already registered for {receiver.ReceiverType}");
					return false;
				}
				Log.Info($"SatellitesManager: Receiver {receiver.Id} switching from {existing.Type} to {receiver.ReceiverType}");
				unregisterReceiver(receiver.Id);
			}

			var allocation = new ReceiverAllocation(
				receiver.Id,
				receiver.ReceiverType,
				receiver.MaxReceiveCapacity,
				receiver.MaxReceiveCapacityComputing,
				receiver.NetworkPriority);

			m_receiverAllocations[receiver.Id] = allocation;

			// The Contains check keeps an id from appearing twice in the type list; the list is
			// then written back so the dictionary holds the change.
			var receivers = m_receiversByType[receiver.ReceiverType];
			if (!receivers.Contains(receiver.Id)) {
				receivers.Add(receiver.Id);
				m_receiversByType[receiver.ReceiverType] = receivers;
			}

			Log.Info($"SatellitesManager: Registered receiver {receiver.Id} for {receiver.ReceiverType}");
			recalculateAllocationsForType(receiver.ReceiverType);
			return true;
		}

		/// <summary>
		/// Removes the allocation and its index entry, then reallocates that type so other
		/// receivers can take the freed share. It returns false when the id was not registered.
		/// </summary>
		private bool unregisterReceiver(EntityId receiverId) {
			if (!m_receiverAllocations.TryGetValue(receiverId, out var allocation)) {
				return false;
			}

			m_receiverAllocations.Remove(receiverId);

			var receivers = m_receiversByType[allocation.Type];
			receivers.Remove(receiverId);
			m_receiversByType[allocation.Type] = receivers;

			Log.Info($"SatellitesManager: Unregistered receiver {receiverId} from {allocation.Type}");

			// A disconnect is only reported for receivers that had been aligned.
			if (allocation.IsAligned) {
				OnReceiverDisconnected?.Invoke(receiverId, allocation.Type);
			}

			recalculateAllocationsForType(allocation.Type);
			return true;
		}

		private void recalculateAllAllocations() {
			foreach (SatelliteType type in Enum.GetValues(typeof(SatelliteType))) {
				recalculateAllocationsForType(type);
			}
		}

		/// <summary>
		/// Shares one type's budget among its aligned receivers by priority. Higher-priority groups
		/// are filled to capacity first, and the first group that does not fit splits what is left
		/// in proportion to capacity. Lower groups then get nothing.
		/// </summary>
		private void recalculateAllocationsForType(SatelliteType type) {
			if (!m_receiversByType.TryGetValue(type, out var receivers) || receivers.Count == 0)
				return;

			if (type == SatelliteType.Supercomputer) {
				Computing totalAvailable = GetAvailableComputingForType(type);

				var typeReceivers = new List<ReceiverAllocation>();
				foreach (var receiverId in receivers) {
					if (m_receiverAllocations.TryGetValue(receiverId, out var allocation) && allocation.IsAligned) {
						typeReceivers.Add(allocation);
					}
				}

				if (typeReceivers.Count == 0)
					return;

				// Sorting by descending priority, then ascending id, fixes an order that GroupBy
				// keeps within each group, so entities are updated in the same order every time.
				typeReceivers.Sort((a, b) => {
					int cmp = b.Priority.CompareTo(a.Priority);
					if (cmp != 0) return cmp;
					return a.ReceiverId.CompareTo(b.ReceiverId);
				});

				int totalMaxCapacity = typeReceivers.Sum(a => a.MaxComputingCapacity.Value);

				// Returns with allocations untouched when the aligned receivers have no capacity
				// at all.
				if (totalMaxCapacity == 0)
					return;

				// All shares are reset first, so a receiver in a group the loop never reaches ends
				// at zero instead of keeping its old share.
				foreach (var allocation in typeReceivers) {
					allocation.AllocatedComputing = Computing.Zero;
				}

				int availableCapacity = totalAvailable.Value;
				var groups = typeReceivers.GroupBy(a => a.Priority).OrderByDescending(g => g.Key);

				foreach (var group in groups) {
					if (availableCapacity <= 0)
						break;

					var groupReceivers = group.ToList();
					int groupMaxCapacity = groupReceivers.Sum(a => a.MaxComputingCapacity.Value);

					// Example: with 100 available, group A of two receivers with capacity 30 each
					// takes 60 in full, leaving 40.
					if (availableCapacity >= groupMaxCapacity) {
						foreach (var allocation in groupReceivers) {
							allocation.AllocatedComputing = allocation.MaxComputingCapacity;
							updateReceiverEntity(allocation);
						}
						availableCapacity -= groupMaxCapacity;
					} else {
						foreach (var allocation in groupReceivers) {
							float ratio = (float)allocation.MaxComputingCapacity.Value / groupMaxCapacity;
							int allocated = (availableCapacity * ratio).RoundToInt();
							allocation.AllocatedComputing = new Computing(MafiMath.Min(allocated, allocation.MaxComputingCapacity.Value));
							updateReceiverEntity(allocation);
						}
						availableCapacity = 0;
					}
				}

				// Receivers in groups the loop never reached are at zero but their entities were
				// not updated; this pushes the zero to them.
				foreach (var allocation in typeReceivers) {
					if (allocation.AllocatedComputing.Value == 0) {
						updateReceiverEntity(allocation);
					}
				}

				OnAllocationChanged?.Invoke();
			} else {
				Electricity totalAvailable = GetAvailablePowerForType(type);

				var typeReceivers = new List<ReceiverAllocation>();
				foreach (var receiverId in receivers) {
					if (m_receiverAllocations.TryGetValue(receiverId, out var allocation) && allocation.IsAligned) {
						typeReceivers.Add(allocation);
					}
				}

				if (typeReceivers.Count == 0)
					return;

				typeReceivers.Sort((a, b) => {
					int cmp = b.Priority.CompareTo(a.Priority);
					if (cmp != 0) return cmp;
					return a.ReceiverId.CompareTo(b.ReceiverId);
				});

				int totalMaxCapacity = typeReceivers.Sum(a => a.MaxCapacity.Value);

				if (totalMaxCapacity == 0)
					return;

				foreach (var allocation in typeReceivers) {
					allocation.AllocatedPower = Electricity.Zero;
				}

				int availableCapacity = totalAvailable.Value;
				var groups = typeReceivers.GroupBy(a => a.Priority).OrderByDescending(g => g.Key);

				foreach (var group in groups) {
					if (availableCapacity <= 0)
						break;

					var groupReceivers = group.ToList();
					int groupMaxCapacity = groupReceivers.Sum(a => a.MaxCapacity.Value);

					if (availableCapacity >= groupMaxCapacity) {
						foreach (var allocation in groupReceivers) {
							allocation.AllocatedPower = allocation.MaxCapacity;
							updateReceiverEntity(allocation);
						}
						availableCapacity -= groupMaxCapacity;
					} else {
						foreach (var allocation in groupReceivers) {
							float ratio = (float)allocation.MaxCapacity.Value / groupMaxCapacity;
							int allocated = (availableCapacity * ratio).RoundToInt();
							allocation.AllocatedPower = new Electricity(MafiMath.Min(allocated, allocation.MaxCapacity.Value));
							updateReceiverEntity(allocation);
						}
						availableCapacity = 0;
					}
				}

				foreach (var allocation in typeReceivers) {
					if (allocation.AllocatedPower.Value == 0) {
						updateReceiverEntity(allocation);
					}
				}

				OnAllocationChanged?.Invoke();
			}
		}

		/// <summary>
		/// Copies the allocation onto the entity; if the entity no longer exists, nothing is
		/// written.
		/// </summary>
		private void updateReceiverEntity(ReceiverAllocation allocation) {
			var receiverOpt = m_entitiesManager.GetEntity<ISatelliteReceiverEntity>(allocation.ReceiverId);
			if (receiverOpt.HasValue) {
				receiverOpt.Value.CurrentReceiving = allocation.AllocatedPower;
				receiverOpt.Value.CurrentReceivingComputing = allocation.AllocatedComputing;
				receiverOpt.Value.IsNetworkAligned = allocation.IsAligned;
			}
		}

		/// <summary>
		/// Each unaligned receiver whose type has satellites deployed gets one roll per check. A
		/// success aligns it and reallocates its type at once, so receivers aligned later in the
		/// same pass share with it.
		/// </summary>
		private void processAlignmentChecks() {
			m_alignmentTickCounter++;
			if (m_alignmentTickCounter < ALIGNMENT_CHECK_INTERVAL)
				return;

			m_alignmentTickCounter = 0;

			foreach (var kvp in m_receiverAllocations.ToList()) {
				var allocation = kvp.Value;
				if (allocation.IsAligned) continue;

				if (m_deployedSatellites.GetValueOrDefault(allocation.Type) == 0)
					continue;

				float chance = ALIGNMENT_CHANCE_PER_RECEIVER * m_totalNetworkHealth;
				// The generator is created on first use, which also covers a manager restored from
				// a save, where m_random is not stored.
				float roll = (m_random ??= m_randomProvider.GetSimRandomFor(this)).NextFloat();

				if (roll < chance) {
					allocation.IsAligned = true;
					updateReceiverEntity(allocation);
					Log.Info($"SatellitesManager: Receiver {allocation.ReceiverId} aligned to {allocation.Type} network");
					OnReceiverAligned?.Invoke(allocation.ReceiverId, allocation.Type);
					recalculateAllocationsForType(allocation.Type);
				}
			}
		}

		/// <summary>
		/// Enabling registers the receiver and disabling unregisters it; other entities are
		/// ignored.
		/// </summary>
		private void onEntityEnabledChanged(IEntity entity, bool isEnabled) {
			if (entity is ISatelliteReceiverEntity receiver) {
				if (isEnabled) {
					registerReceiver(receiver);
				}
				else {
					unregisterReceiver(receiver.Id);
				}
			}
		}

		private void onEntityRemoved(IEntity entity) {
			if (entity is ISatelliteReceiverEntity receiver) {
				unregisterReceiver(receiver.Id);
			}
		}

		/// <summary>
		/// Called once per in-game day. Alignment checks keep their own counter, while the
		/// maintenance steps run together when their interval is reached.
		/// </summary>
		private void onDayPassed() {
			m_daysSinceLastMaintenance++;
			m_daysSinceLastDiscovery++;

			processAlignmentChecks();

			if (m_daysSinceLastMaintenance >= SatellitesConstants.MAINTENANCE_CHECK_INTERVAL_DAYS) {
				// Order matters here. Losses and decay come first, then relay regeneration on the
				// reduced health, then discovery scaled by that health. Finally every type is
				// reallocated so receivers reflect the new counts and health.
				processMaintenance();
				processRelayHealthRegen();
				processCommSatelliteDiscovery();
				recalculateAllAllocations();
				m_daysSinceLastMaintenance = 0;
			}
		}

		/// <summary>
		/// Applies satellite losses and health decay for one maintenance period, both reduced by
		/// relay coverage.
		/// </summary>
		private void processMaintenance() {
			if (TotalSatellitesDeployed == 0)
				return;

			int relaysDeployed = m_deployedSatellites.GetValueOrDefault(SatelliteType.Relay);
			int nonRelays = TotalSatellitesDeployed - relaysDeployed;
			// Relays per non-relay satellite. With no non-relays it is 0, and no relay reduction
			// applies.
			float relayRatio = nonRelays > 0 ? (float)relaysDeployed / nonRelays : 0f;
			float optimalRatio = 1f / SatellitesConstants.OPTIMAL_RELAY_RATIO;

			float relayModifier = 1f;
			// The reduction grows linearly to its full value at the optimal ratio. If
			// OPTIMAL_RELAY_RATIO were 10, the optimal ratio would be 0.1, and 5 relays for 100
			// other satellites would give progress 0.5 and a modifier of 1 − 0.5 ×
			// OPTIMAL_RELAY_DEGRADATION_REDUCTION.
			if (relayRatio >= optimalRatio) {
				relayModifier = 1f - SatellitesConstants.OPTIMAL_RELAY_DEGRADATION_REDUCTION;
			} else if (relayRatio > 0) {
				float progress = relayRatio / optimalRatio;
				relayModifier = 1f - SatellitesConstants.OPTIMAL_RELAY_DEGRADATION_REDUCTION * progress;
			}

			// Scales the hourly rate to the whole period, then floors it at MIN_DEGRADATION_RATE
			// so relay coverage cannot push losses below that.
			float failureRate = SatellitesConstants.HOURLY_FAILURE_RATE * 24f * SatellitesConstants.MAINTENANCE_CHECK_INTERVAL_DAYS * relayModifier;
			failureRate = MafiMath.Max(failureRate, SatellitesConstants.MIN_DEGRADATION_RATE);

			float expectedFailures = failureRate * TotalSatellitesDeployed;
			// Expected failures are rounded, so a fleet expecting 0.4 failures loses none this
			// period.
			int actualFailures = expectedFailures.RoundToInt();

			if (actualFailures > 0) {
				Log.Info($"SatellitesManager: Maintenance check - {actualFailures} satellite(s) lost (relay modifier: {relayModifier:F2})");

				foreach (var kvp in m_deployedSatellites.ToList()) {
					if (kvp.Value == 0)
						continue;

					float proportion = (float)kvp.Value / TotalSatellitesDeployed;
					// Each deployed type loses a share of the failures in proportion to its count,
					// at least one and at most what it has.
					int failureForType = MafiMath.Max(1, (actualFailures * proportion).RoundToInt());
					failureForType = MafiMath.Min(failureForType, kvp.Value);

					if (failureForType > 0) {
						removeSatellites(kvp.Key, failureForType);
					}
				}

				OnSatellitesLost?.Invoke(actualFailures);
			}

			// Health decays by the annual rate spread over the period and scaled by the relay
			// modifier, with the same floor, even when no satellite was lost.
			float annualHealthLoss = SatellitesConstants.ANNUAL_DEGRADATION_RATE / 365f * SatellitesConstants.MAINTENANCE_CHECK_INTERVAL_DAYS * relayModifier;
			annualHealthLoss = MafiMath.Max(annualHealthLoss, SatellitesConstants.MIN_DEGRADATION_RATE);
			m_totalNetworkHealth = MafiMath.Max(0f, m_totalNetworkHealth - annualHealthLoss);

			OnNetworkHealthChanged?.Invoke(m_totalNetworkHealth);
		}

		/// <summary>
		/// Regenerates health only when relays exceed the optimal ratio. The gain grows with relay
		/// count and the excess, and is capped per period and at full health.
		/// </summary>
		private void processRelayHealthRegen() {
			int relaysDeployed = m_deployedSatellites.GetValueOrDefault(SatelliteType.Relay);
			if (relaysDeployed == 0 || m_totalNetworkHealth >= 1.0f)
				return;

			int nonRelays = TotalSatellitesDeployed - relaysDeployed;
			if (nonRelays == 0)
				return;

			float relayRatio = (float)relaysDeployed / nonRelays;
			float optimalRatio = 1f / SatellitesConstants.OPTIMAL_RELAY_RATIO;

			if (relayRatio > optimalRatio) {
				float excessCoverage = relayRatio - optimalRatio;
				// With 20 relays for 100 other satellites and an optimal ratio of 0.1, the excess
				// is 0.1 and the gain before the cap is 20 × RELAY_HEALTH_REGEN_PER_MONTH × 0.1.
				float healthGain = relaysDeployed * SatellitesConstants.RELAY_HEALTH_REGEN_PER_MONTH * excessCoverage;
				healthGain = MafiMath.Min(healthGain, SatellitesConstants.MAX_HEALTH_REGEN_PER_MONTH);

				m_totalNetworkHealth = MafiMath.Min(1.0f, m_totalNetworkHealth + healthGain);
				Log.Info($"SatellitesManager: Relay health regen: +{healthGain:F4} (excess coverage: {excessCoverage:F2})");
				OnNetworkHealthChanged?.Invoke(m_totalNetworkHealth);
			}
		}

		/// <summary>
		/// Adds discovery progress from LaserComm satellites, scaled by health, once the cooldown
		/// since the last discovery has passed.
		/// </summary>
		private void processCommSatelliteDiscovery() {
			int commSatsDeployed = m_deployedSatellites.GetValueOrDefault(SatelliteType.LaserComm);
			if (commSatsDeployed == 0)
				return;

			// The cooldown also applies before the first discovery, since the counter starts at
			// zero.
			if (m_daysSinceLastDiscovery < SatellitesConstants.DISCOVERY_COOLDOWN_DAYS)
				return;

			float progressGain = commSatsDeployed * SatellitesConstants.DISCOVERY_PROGRESS_PER_COMM_SAT_PER_MONTH;
			progressGain *= m_totalNetworkHealth;
			m_discoveryProgress += progressGain;
			Log.Info($"SatellitesManager: Discovery progress: {m_discoveryProgress:F1}/{SatellitesConstants.DISCOVERY_THRESHOLD} (+{progressGain:F2} from {commSatsDeployed} comm sats)");

			// At most one discovery is earned per run. While pending discoveries are at the cap,
			// progress keeps accumulating past the threshold until one is consumed.
			if (m_discoveryProgress >= SatellitesConstants.DISCOVERY_THRESHOLD && m_pendingDiscoveries < SatellitesConstants.MAX_PENDING_DISCOVERIES) {
				m_discoveryProgress -= SatellitesConstants.DISCOVERY_THRESHOLD;
				m_pendingDiscoveries++;
				m_daysSinceLastDiscovery = 0;
				Log.Info($"SatellitesManager: Location discovered! Pending discoveries: {m_pendingDiscoveries}");
				OnLocationDiscovered?.Invoke();
			}
		}

		/// <summary>
		/// Builds the delegates the serializer queues, and the map from rocket cargo products to
		/// satellite types used by onRocketLaunched.
		/// </summary>
		static SatellitesManager() {
			s_serializeDataDelayedAction = new System.Action<object, BlobWriter>((obj, writer) => ((SatellitesManager)obj).SerializeData(writer));
			s_deserializeDataDelayedAction = new System.Action<object, BlobReader>((obj, reader) => ((SatellitesManager)obj).DeserializeData(reader));
			SATELLITE_PRODUCT_MAP = new Dict<ProductProto.ID, SatelliteType> {
				{ Ids.Products.SolarSatellite, SatelliteType.SolarPower },
				{ Ids.Products.SolarSatelliteHighNi, SatelliteType.HighNi },
				{ Ids.Products.CommsSatellite, SatelliteType.LaserComm },
				{ Ids.Products.RelaySatellite, SatelliteType.Relay },
				{ Ids.Products.SupercomputerSatellite, SatelliteType.Supercomputer }
			};
		}

		/// <summary>
		/// Registers the object with the writer and queues its data through
		/// s_serializeDataDelayedAction.
		/// </summary>
		public static void Serialize(SatellitesManager value, BlobWriter writer) {
			if (writer.TryStartClassSerialization(value)) {
				writer.EnqueueDataSerialization(value, s_serializeDataDelayedAction);
			}
		}

		private static readonly System.Action<object, BlobWriter> s_serializeDataDelayedAction;

		/// <summary>
		/// The write order here must match the read order in DeserializeData field for field; a new
		/// field needs a version check on the read side, as done for save version 118.
		/// </summary>
		private void SerializeData(BlobWriter writer) {
			writer.WriteFloat(m_totalNetworkHealth);
			writer.WriteInt(m_daysSinceLastMaintenance);
			writer.WriteInt(m_alignmentTickCounter);
			writer.WriteFloat(m_discoveryProgress);
			writer.WriteInt(m_daysSinceLastDiscovery);
			writer.WriteInt(m_pendingDiscoveries);
			// Dependencies are written as references so the loader can restore the readonly
			// fields.
			writer.WriteGeneric(m_calendar);
			writer.WriteGeneric(m_entitiesManager);
			writer.WriteGeneric(m_rocketLaunchManager);

			// Each dictionary is written as a count followed by pairs, with the enum cast to int.
			writer.WriteInt(m_deployedSatellites.Count);
			foreach (var kvp in m_deployedSatellites) {
				writer.WriteInt((int)kvp.Key);
				writer.WriteInt(kvp.Value);
			}

			writer.WriteInt(m_storedSatellites.Count);
			foreach (var kvp in m_storedSatellites) {
				writer.WriteInt((int)kvp.Key);
				writer.WriteInt(kvp.Value);
			}

			// Per receiver: id, type, power share and capacity, computing share and capacity,
			// priority, alignment and efficiency multiplier.
			writer.WriteInt(m_receiverAllocations.Count);
			foreach (var kvp in m_receiverAllocations) {
				EntityId.Serialize(kvp.Key, writer);
				writer.WriteInt((int)kvp.Value.Type);
				Electricity.Serialize(kvp.Value.AllocatedPower, writer);
				Electricity.Serialize(kvp.Value.MaxCapacity, writer);
				Computing.Serialize(kvp.Value.AllocatedComputing, writer);
				Computing.Serialize(kvp.Value.MaxComputingCapacity, writer);
				writer.WriteInt(kvp.Value.Priority);
				writer.WriteBool(kvp.Value.IsAligned);
				writer.WriteFloat(kvp.Value.EfficiencyMultiplier);
			}
		}

		public static SatellitesManager Deserialize(BlobReader reader) {
			SatellitesManager result;
			if (reader.TryStartClassDeserialization(out result)) {
				reader.EnqueueDataDeserialization(result, s_deserializeDataDelayedAction);
			}
			return result;
		}

		private static readonly System.Action<object, BlobReader> s_deserializeDataDelayedAction;

		/// <summary>
		/// Reads fields in the order SerializeData wrote them, using the loaded save version to
		/// skip fields that older saves lack.
		/// </summary>
		private void DeserializeData(BlobReader reader) {
			int saveVersion = ModSettingsDb.Instance.LoadedSaveVersion;

			m_totalNetworkHealth = reader.ReadFloat();
			m_daysSinceLastMaintenance = reader.ReadInt();
			m_alignmentTickCounter = reader.ReadInt();

			// Saves before version 118 hold no discovery data, so those values start at zero.
			if (saveVersion >= 118) {
				m_discoveryProgress = reader.ReadFloat();
				m_daysSinceLastDiscovery = reader.ReadInt();
				m_pendingDiscoveries = reader.ReadInt();
			} else {
				m_discoveryProgress = 0f;
				m_daysSinceLastDiscovery = 0;
				m_pendingDiscoveries = 0;
			}

			// Readonly fields are assigned through SetField because they cannot be set directly
			// here.
			reader.SetField(this, "m_calendar", reader.ReadGenericAs<Mafi.Core.Simulation.ICalendar>());
			reader.SetField(this, "m_entitiesManager", reader.ReadGenericAs<IEntitiesManager>());
			reader.SetField(this, "m_rocketLaunchManager", reader.ReadGenericAs<IRocketLaunchManager>());
			int deployedCount = reader.ReadInt();
			// If the dictionary is null at this point it is created through SetField; otherwise
			// its old content is cleared before the saved pairs are added.
			if (m_deployedSatellites == null) {
				reader.SetField(this, "m_deployedSatellites", new Dict<SatelliteType, int>());
			} else {
				m_deployedSatellites.Clear();
			}
			for (int i = 0; i < deployedCount; i++) {
				SatelliteType type = (SatelliteType)reader.ReadInt();
				int count = reader.ReadInt();
				m_deployedSatellites[type] = count;
			}

			int storedCount = reader.ReadInt();
			if (m_storedSatellites == null) {
				reader.SetField(this, "m_storedSatellites", new Dict<SatelliteType, int>());
			} else {
				m_storedSatellites.Clear();
			}
			for (int i = 0; i < storedCount; i++) {
				SatelliteType type = (SatelliteType)reader.ReadInt();
				int count = reader.ReadInt();
				m_storedSatellites[type] = count;
			}

			int receiverCount = reader.ReadInt();
			if (m_receiverAllocations == null) {
				reader.SetField(this, "m_receiverAllocations", new Dict<EntityId, ReceiverAllocation>());
			} else {
				m_receiverAllocations.Clear();
			}
			// The per-type receiver lists are not saved; only the dictionary is ensured here, and
			// initAfterLoad fills it.
			if (m_receiversByType == null) {
				reader.SetField(this, "m_receiversByType", new Dict<SatelliteType, LystStruct<EntityId>>());
			}
			for (int i = 0; i < receiverCount; i++) {
				EntityId id = EntityId.Deserialize(reader);
				SatelliteType type = (SatelliteType)reader.ReadInt();
				Electricity allocated = Electricity.Deserialize(reader);
				Electricity maxCapacity = Electricity.Deserialize(reader);
				// Older saves store no computing values, so both computing fields default to zero.
				Computing allocatedCompute = saveVersion >= 118 ? Computing.Deserialize(reader) : Computing.Zero;
				Computing maxComputingCapacity = saveVersion >= 118 ? Computing.Deserialize(reader) : Computing.Zero;
				int priority = reader.ReadInt();
				bool isAligned = reader.ReadBool();
				float efficiencyMultiplier = reader.ReadFloat();

				// Allocations are restored with their shares and alignment, so a receiver aligned
				// before saving stays aligned.
				var allocation = new ReceiverAllocation(id, type, maxCapacity, maxComputingCapacity, priority) {
					AllocatedPower = allocated,
					AllocatedComputing = allocatedCompute,
					IsAligned = isAligned,
					EfficiencyMultiplier = efficiencyMultiplier
				};
				m_receiverAllocations[id] = allocation;
			}

			Log.Info($"SatellitesManager: Deserialized - Deployed: {TotalSatellitesDeployed}, Stored: {TotalSatellitesStored}, Network health: {m_totalNetworkHealth:F2}, Receivers: {m_receiverAllocations.Count}, Pending discoveries: {m_pendingDiscoveries}");
			// Receiver lists are rebuilt from entities once the load finishes; the loaded allocations of receivers still there are kept.
			reader.RegisterInitAfterLoad(this, "initAfterLoad", InitPriority.Normal);
			// m_randomProvider is not in the saved data; the loader fills it through
			// RegisterResolvedMember.
			reader.RegisterResolvedMember(this, "m_randomProvider", typeof(RandomProvider), true);
		}

		/// <summary>
		/// Removes the four subscriptions the constructor added; the two lists must be kept in
		/// step.
		/// </summary>
		public void Dispose() {
			m_calendar.NewDay.Remove(this, onDayPassed);
			m_entitiesManager.EntityEnabledChanged.Remove(this, onEntityEnabledChanged);
			m_entitiesManager.EntityRemoved.Remove(this, onEntityRemoved);
			m_rocketLaunchManager.RocketLaunched.Remove(this, onRocketLaunched);
		}

		/// <summary>
		/// Only products listed here are treated as satellites when a rocket launches.
		/// </summary>
		private static readonly Dict<ProductProto.ID, SatelliteType> SATELLITE_PRODUCT_MAP;
	}
}
